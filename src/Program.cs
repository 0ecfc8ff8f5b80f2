// The start: the host's part, as Unity's scene file and player would do it. It builds the scene in code, then
// runs one frame for each typed line and prints the state after it.
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    public static CamFPS look;
    public static movement player;
    public static Rigidbody cube;
    public static follower follow;
    public static gamedm manager;

    static Transform Child(Transform child, Transform parent, Vector3 at)
    {
        child.parent = parent;
        child.localPosition = at;
        return child;
    }

    static Collider Box(string name, Vector3 at, Vector3 size, int layer)
    {
        var box = new GameObject(name) { layer = layer }.AddComponent<Collider>();
        box.transform.position = at;
        box.size = size;
        return box;
    }

    static void Trigger(string tag, Vector3 at)
    {
        var box = Box(tag, at, new Vector3(2, 1, 2), 0);
        box.isTrigger = true;
        box.gameObject.tag = tag;
    }

    public static void BuildScene()
    {
        look = new GameObject("Camera").AddComponent<CamFPS>();
        var body = new GameObject("Player");
        body.transform.position = new Vector3(0, 1, 0);
        player = body.AddComponent<movement>();
        player.controller = body.AddComponent<CharacterController>();
        look.orientation = body.transform;
        player.cam = Child(look.transform, body.transform, new Vector3(0, 1, 0));
        player.Foot = Child(new GameObject("Foot").transform, body.transform, new Vector3(0, -1, 0));
        player.mesh = Child(new GameObject("Mesh").transform, body.transform, new Vector3(0, 0, 0));
        player.groundMask = new LayerMask { value = 1 << 8 };
        player.wall = new LayerMask { value = 1 << 9 };
        Box("Floor", new Vector3(0, -0.5f, 0), new Vector3(100, 1, 100), 8);
        Box("Wall", new Vector3(3, 5, 0), new Vector3(1, 10, 60), 9);
        Trigger("kiw", new Vector3(0, 0.5f, -3));
        Trigger("wiw", new Vector3(-3, 0.5f, 0));
        var cubeObject = new GameObject("Cube");
        cubeObject.transform.position = new Vector3(-6, 0.5f, 6);
        cube = cubeObject.AddComponent<Rigidbody>();
        cubeObject.AddComponent<PlyrMvmnt>().Cube = cube;
        follow = new GameObject("FollowCamera").AddComponent<follower>();
        follow.Pcube = cubeObject.transform;
        follow.offset = new Vector3(0, 2, -5);
        manager = new GameObject("GameManager").AddComponent<gamedm>();
        manager.gameOverText = new GameObject("GameOverText").AddComponent<TextMeshProUGUI>();
        manager.gameWintxt = new GameObject("GameWinText").AddComponent<TextMeshProUGUI>();
        body.AddComponent<thebigdie>().gameManager = manager;
        body.AddComponent<thebigwoiin>().gameManager = manager;
    }

    static string State(int frame)
    {
        var cam = look.transform;
        return $"#{frame} pos {player.transform.position} sp {player.currentsp:F2} grounded {player.isGrounded}"
            + $" | cam y {cam.localPosition.y:F2} pitch {cam.localEulerAngles.x:F2} tilt {cam.localEulerAngles.z:F2}"
            + $" | height {player.controller.height:F2} mesh {player.mesh.localScale} yaw {player.transform.localEulerAngles.y:F2}"
            + $" | cube {cube.transform.position} | follow {follow.transform.position} {follow.transform.localEulerAngles}"
            + $" | cursor {Cursor.lockState} visible {Cursor.visible}"
            + (manager.gameOverText.gameObject.activeSelf ? " | GAME OVER" : "")
            + (manager.gameWintxt.gameObject.activeSelf ? " | YOU WIN" : "");
    }

    public static void Main()
    {
        bool quit = false;
        Application.quitting += () => quit = true;
        SceneManager.scenes.Add(BuildScene);
        SceneManager.LoadScene(0);
        string line;
        for (int frame = 1; !quit && (line = Console.ReadLine()) != null; frame++)
        {
            PlayerLoop.Frame(line);
            Console.WriteLine(State(frame));
        }
        if (quit)
        {
            Console.WriteLine("The game quit.");
        }
    }
}
