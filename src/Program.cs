// The start, as Unity's scene file and player would do it: builds the scene, runs a frame a typed line.
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Static fields keep the scene's main objects so State can report them after each frame;
/// BuildScene replaces them on every load.
/// </summary>
public static class Program
{
    public static CamFPS look;
    public static movement player;
    public static Rigidbody cube;
    public static follower follow;
    public static GameManager manager;

    /// <summary>
    /// The at argument is relative to the parent: parent is assigned before localPosition because
    /// Unity keeps the world position when reparenting, which would otherwise change the offset.
    /// </summary>
    static Transform Place(Transform transform, Vector3 at, Transform parent = null)
    {
        transform.parent = parent;
        transform.localPosition = at;
        return transform;
    }

    // A box tagged with its name: solid on the ground (8) or wall (9) layer, else a trigger.
    static void Box(string name, Vector3 at, Vector3 size, int layer = 0)
    {
        var box = new GameObject { layer = layer, tag = name }.AddComponent<Collider>();
        Place(box.transform, at);
        box.size = size;
        box.isTrigger = layer == 0;
    }

    public static void BuildScene()
    {
        look = new GameObject().AddComponent<CamFPS>();
        // The body starts at y 1, so with a controller height of 2 its bottom is at y 0, the top
        // face of the floor box built below.
        var body = Place(new GameObject().transform, new(0, 1, 0)).gameObject;
        player = body.AddComponent<movement>();
        player.controller = body.AddComponent<CharacterController>();
        look.orientation = body.transform;
        player.cam = Place(look.transform, new(0, 1, 0), body.transform);
        player.Foot = Place(new GameObject().transform, new(0, -1, 0), body.transform);
        player.mesh = Place(new GameObject().transform, new(), body.transform);
        // Bits 8 and 9 pick out the Floor and Wall boxes, which are built below on layers 8 and 9.
        player.groundMask.value = 1 << 8;
        player.wall.value = 1 << 9;
        Box("Floor", new(0, -0.5f, 0), new(100, 1, 100), 8);
        Box("Wall", new(3, 5, 0), new(1, 10, 60), 9);
        // These are layer-0 boxes, so they are triggers: kiw lies 3 units behind the start along
        // -z, and wiw 3 units to the left along -x.
        Box("kiw", new(0, 0.5f, -3), new(2, 1, 2));
        Box("wiw", new(-3, 0.5f, 0), new(2, 1, 2));
        cube = Place(new GameObject().transform, new(-6, 0.5f, 6)).gameObject.AddComponent<Rigidbody>();
        cube.gameObject.AddComponent<PlayerMovement>().Cube = cube;
        follow = new GameObject().AddComponent<follower>();
        follow.Pcube = cube.transform;
        follow.offset = new(0, 2, -5);
        manager = new GameObject().AddComponent<GameManager>();
        manager.gameOverText = new GameObject().AddComponent<TextMeshProUGUI>();
        manager.gameWintxt = new GameObject().AddComponent<TextMeshProUGUI>();
        body.AddComponent<thebigdie>().gameManager = manager;
        body.AddComponent<thebigwoiin>().gameManager = manager;
    }

    // Registers the scene as build index 0 and loads it before the next frame.
    public static void Load()
    {
        // Clearing first keeps this builder at index 0 when Load runs again, as each test does.
        SceneManager.scenes.Clear();
        SceneManager.scenes.Add(BuildScene);
        // This only marks index 0 as pending; the scene is built at the start of the next frame,
        // so State needs one frame first.
        SceneManager.LoadScene(0);
    }

    public static string State()
    {
        Transform body = player.transform, cam = look.transform;
        return $"pos {body.position} sp {player.currentsp:F2} grounded {player.isGrounded} yaw {body.localEulerAngles.y:F2}"
            + $" | cam y {cam.localPosition.y:F2} angles {cam.localEulerAngles} | height {player.controller.height:F2} mesh {player.mesh.localScale}"
            + $" | cube {cube.transform.position} | follow {follow.transform.position} {follow.transform.localEulerAngles}"
            + $" | cursor {Cursor.lockState} visible {Cursor.visible}"
            + (manager.gameOverText.gameObject.activeSelf ? " | GAME OVER" : "")
            + (manager.gameWintxt.gameObject.activeSelf ? " | YOU WIN" : "");
    }

    public static void Main()
    {
        bool quit = false;
        Application.quitting += () => quit = true;
        Load();
        string line;
        // The loop stops at end of input or after a quit; the frame that quit still prints its
        // state.
        for (int frame = 1; !quit && (line = Console.ReadLine()) != null; frame++)
        {
            // The whole line is the set of keys held during this frame, so a key must be typed on
            // every line it stays down.
            PlayerLoop.Frame(line);
            Console.WriteLine($"#{frame} {State()}");
        }
        if (quit)
        {
            Console.WriteLine("The game quit.");
        }
    }
}
