/*
 * Pushes the Cube rigidbody with WASD each physics step: W and S along world Z by FandB, A and D
 * along world X by Horizontal, scaled by the fixed timestep.
 */
using UnityEngine;

public class PlayerMovement : MonoBehaviour
{
    public Rigidbody Cube;
    public float Horizontal = 400f;
    public float FandB = 400f;
    // Start is called before the first frame update
    void Start()
    {

    }

    void FixedUpdate()
    {
        if(Input.GetKey("w")){
            Cube.AddForce(0, 0, FandB*Time.deltaTime);
        }
        if(Input.GetKey("s")){
            Cube.AddForce(0, 0, -FandB*Time.deltaTime);
        }
        if(Input.GetKey("a")){
            Cube.AddForce(-Horizontal*Time.deltaTime, 0, 0);
        }
        if(Input.GetKey("d")){
            Cube.AddForce(Horizontal*Time.deltaTime, 0, 0);
        }
    }
}
