using UnityEngine;

public class CamFPS : MonoBehaviour
{
    public float sensitivity = 100f;
    float rotationX = 0;
    float rotationY = 0;

    public Transform orientation;
    // Start is called before the first frame update
    void Start()
    {
        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;
    }

    // Update is called once per frame
    void Update()
    {
        float moveX = Input.GetAxis("Mouse X") * sensitivity * Time.deltaTime;
        float moveY = Input.GetAxis("Mouse Y") * sensitivity * Time.deltaTime;

        rotationX -= moveY;
        // Clamp pitch to ±90 degrees so the view never flips past straight up or down.
        rotationX = Mathf.Clamp(rotationX, -90f, 90f);

        transform.localRotation = Quaternion.Euler(rotationX, 0, 0);
        // Yaw goes to orientation, keeping only pitch on this transform.
        orientation.Rotate(Vector3.up * moveX);
    }
}
