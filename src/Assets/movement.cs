/*
 * Moves a first-person player through a CharacterController with walking, sprinting, crouching,
 * jumps, gravity, wall running and wall jumps. Update keeps a set order: sideways raycasts decide
 * wall running and camera tilt, a foot sphere check sets isGrounded, input moves the player at an
 * eased speed, jumps and gravity feed a shared velocity applied by a second Move, and crouch eases
 * camera, mesh and collider. Start must cache the standing shape first.
 */
using UnityEngine;

public class movement : MonoBehaviour
{
    public bool isGrounded;

    public Vector3 standScale = new Vector3(1f, 1f, 1f);
    public Vector3 crouchScale = new Vector3(1.3f, 0.8f, 1.2f);

    public float standCamY = 1f;
    public float crouchCamY = -0.2f;

    public CharacterController controller;
    public Transform mesh;
    public Transform cam;
    public float jumpH = 3f;
    public float gravity = -9.81f;
    public float groundDistance = 0.4f;
    public float accel = 3f;
    public float walksp = 10f;
    public float sprintsp = 18f;
    public float Crheight = 1.5f;
    public float Crspeed = 7f;

    Vector3 velocity;
    public Transform Foot;
    public LayerMask groundMask;
    float targetsp;
    public float currentsp;
    float Height;

    Vector3 originalCenter;
    Vector3 crouchCenter;

    public float wallRunGravity = -2f;
    public float wallRunTiltAngle = 15f;
    public float wallRunTiltSpeed = 10f;
    bool isWallRunning = false;
    float currentTilt = 0f;

    bool isWallLeft = false;
    bool isWallRight = false;
    
    bool isWallJumping = false;
    float wallJumpTimer = 0f;
    float wallJumpCooldown = 0.2f;
    public float wallJumpHorizontalForce = 10f;
    public float wallJumpVerticalForce = 10f;

    public float wallCheckDistance = 1f;
    public LayerMask wall;

    Quaternion baseCamRotation;

    void Start()
    {
        Height = controller.height;
        originalCenter = controller.center;
        baseCamRotation = cam.localRotation;
        // The crouch center drops by half the height loss so the capsule's bottom stays put: with
        // height 2 and Crheight 1.5 it drops 0.25, and the bottom stays at center minus 1.
        float cDiff = (Height - Crheight) / 2f;
        crouchCenter = originalCenter - new Vector3(0, cDiff, 0);
    }

    void CheckWall()
    {
        isWallLeft = Physics.Raycast(transform.position, -transform.right, wallCheckDistance, wall);
        isWallRight = Physics.Raycast(transform.position, transform.right, wallCheckDistance, wall);
    }

    void Update()
    {
        CheckWall();
        float targetTilt = 0f;

        // isGrounded here is still last frame's value, since the sphere check runs below; a
        // running wallJumpTimer blocks wall running right after a wall jump.
        if ((isWallLeft || isWallRight) && !isGrounded && wallJumpTimer <= 0f)
        {
            isWallRunning = true;
            // Fall speed is reset every wall-running frame, so gravity added below acts for only
            // one frame and the descent stays slow.
            velocity.y = wallRunGravity;
            targetTilt = isWallLeft ? -wallRunTiltAngle : wallRunTiltAngle;
        }
        else
        {
            isWallRunning = false;
        }

        // Closes a share of the gap each frame: at 60 fps and speed 10, about a sixth.
        currentTilt = Mathf.Lerp(currentTilt, targetTilt, Time.deltaTime * wallRunTiltSpeed);
        Vector3 camRotation = cam.localEulerAngles;
        cam.localRotation = Quaternion.Euler(camRotation.x, camRotation.y, currentTilt);


        isGrounded = Physics.CheckSphere(Foot.position, groundDistance, groundMask);
        if (isGrounded && velocity.y < 0)
        {
            // A small constant downward speed keeps the controller pressed to the ground.
            velocity.y = -3f;
        }

        if (wallJumpTimer > 0f)
        {
            wallJumpTimer -= Time.deltaTime;
        }

        float x = Input.GetAxis("Horizontal");
        float z = Input.GetAxis("Vertical");
        Vector3 move = transform.right * x + transform.forward * z;

        if (Input.GetKey(KeyCode.LeftShift))
        {
            targetsp = sprintsp;
        }
        else if (Input.GetKey(KeyCode.LeftControl))
        {
            targetsp = Crspeed;
        }
        else
        {
            targetsp = walksp;
        }

        // Speed eases linearly at accel per second, so walk 10 to sprint 18 at accel 3 takes about
        // 2.7 seconds.
        currentsp = Mathf.MoveTowards(currentsp, targetsp, accel * Time.deltaTime);
        controller.Move(move * currentsp * Time.deltaTime);

        if (Input.GetButtonDown("Jump"))
        {
            if ((isWallLeft || isWallRight) && !isGrounded && wallJumpTimer <= 0f)
            {
                // Push away from the wall: a wall on the left sends the player right.
                Vector3 wallJumpDir = isWallLeft ? transform.right : -transform.right;
                velocity.x = wallJumpDir.x * wallJumpHorizontalForce;
                velocity.z = wallJumpDir.z * wallJumpHorizontalForce;
                velocity.y = wallJumpVerticalForce;
                isWallJumping = true;
                wallJumpTimer = wallJumpCooldown;
                isWallRunning = false;
            }
            else if (isGrounded)
            {
                velocity.x = 0f;
                velocity.z = 0f;
                // Takeoff speed sqrt(2·jumpH·|gravity|) reaches jumpH; with 3 and -9.81 that is
                // about 7.67.
                velocity.y = Mathf.Sqrt(jumpH * -2f * gravity);
            }
            else if (!isWallJumping)
            {
                // An airborne jump press outside a wall jump cancels leftover horizontal velocity.
                velocity.x = 0f;
                velocity.z = 0f;
            }
        }

        velocity.y += gravity * Time.deltaTime;
        controller.Move(velocity * Time.deltaTime);

        float targetY = Input.GetKey(KeyCode.LeftControl) ? crouchCamY : standCamY;
        Vector3 camPos = cam.localPosition;
        cam.localPosition = Vector3.Lerp(camPos, new Vector3(camPos.x, targetY, camPos.z), Time.deltaTime * 10f);

        Vector3 targetScale = Input.GetKey(KeyCode.LeftControl) ? crouchScale : standScale;
        mesh.localScale = Vector3.Lerp(mesh.localScale, targetScale, Time.deltaTime * 10f);

        if (Input.GetKey(KeyCode.LeftControl))
        {
            controller.height = Mathf.Lerp(controller.height, Crheight, Time.deltaTime * 10f);
            controller.center = Vector3.Lerp(controller.center, crouchCenter, Time.deltaTime * 10f);
            // Crouching adds extra downward pull on top of gravity.
            velocity.y += -10f * Time.deltaTime;
        }
        else
        {
            controller.height = Mathf.Lerp(controller.height, Height, Time.deltaTime * 10f);
            controller.center = Vector3.Lerp(controller.center, originalCenter, Time.deltaTime * 10f);
        }

        // The wall jump's horizontal push lasts until landing, where it is cleared.
        if (isWallJumping && isGrounded)
        {
            isWallJumping = false;
            velocity.x = 0f;
            velocity.z = 0f;
        }
    }
}
