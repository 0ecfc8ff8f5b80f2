/*
 * Each frame adds mouse movement to unclamped pitch and yaw, sets them as local angles, and places
 * this object at Pcube's position plus offset.
 */
using UnityEngine;

public class follower : MonoBehaviour
{
    public float sensitivity = 10f;
    float rotationX = 0;
    float rotationY = 0;
    public Transform Pcube;
    public Vector3 offset;

    void Update()
    {
        rotationX += Input.GetAxis("Mouse Y") * -1f * sensitivity;
        rotationY += Input.GetAxis("Mouse X") * sensitivity;
        transform.localEulerAngles = new Vector3(rotationX, rotationY, 0);
        transform.position =  Pcube.position + offset;
    }
}
