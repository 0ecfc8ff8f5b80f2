// Stand-in for the Unity engine, not Unity's code: the members the scripts call, and the host's side.
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine;

public struct Vector3
{
    public float x, y, z;

    public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);

    public static Vector3 up => new(0, 1, 0);
    public float magnitude => Mathf.Sqrt(x * x + y * y + z * z);
    /// <summary>
    /// A zero vector gives NaN components in this stub, while Unity returns the zero vector when
    /// the magnitude is very small.
    /// </summary>
    public Vector3 normalized => this * (1 / magnitude);
    public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => a + -b;
    public static Vector3 operator -(Vector3 a) => a * -1;
    public static Vector3 operator *(Vector3 a, float f) => new(a.x * f, a.y * f, a.z * f);
    public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp(t, 0, 1);
    public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
}

// Keeps its Euler angles.
public record struct Quaternion(Vector3 angles)
{
    public static Quaternion Euler(float x, float y, float z) => new(new(x, y, z));
}

public static class Mathf
{
    public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
    public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp(t, 0, 1);
    public static float MoveTowards(float current, float target, float maxDelta) => current + Clamp(target - current, -maxDelta, maxDelta);
    public static float Sqrt(float f) => MathF.Sqrt(f);
}

public static class Time
{
    /// <summary>
    /// Fixed at 0.02 for every frame and every callback, unlike Unity, where Update sees the
    /// measured frame time and only FixedUpdate sees the fixed timestep.
    /// </summary>
    public const float deltaTime = 0.02f;
}

public enum KeyCode { LeftShift, LeftControl }

// This and the last frame's typed words: held keys, and mx=N, my=N for the mouse.
public static class Input
{
    internal static string[] held = [], last = [];

    static float Key(string key) => GetKey(key) ? 1 : 0;
    public static float GetAxis(string axis) => axis switch
    {
        "Horizontal" => Key("d") - Key("a"),
        "Vertical" => Key("w") - Key("s"),
        _ => held.Where(k => k.StartsWith(axis == "Mouse X" ? "mx=" : "my=")).Sum(k => float.Parse(k[3..]))
    };
    public static bool GetKey(string key) => held.Contains(key);
    public static bool GetKey(KeyCode key) => GetKey(key.ToString());
    /// <summary>
    /// The button name is ignored and only a new press of the space key counts, unlike Unity, which
    /// looks the name up in its input settings.
    /// </summary>
    public static bool GetButtonDown(string button) => GetKey("space") && !last.Contains("space");
    public static bool anyKeyDown => held.Except(last).Any(k => !k.Contains('='));
}

public enum CursorLockMode { None, Locked }

public static class Cursor
{
    public static CursorLockMode lockState;
    public static bool visible = true;
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
}

public static class Application
{
    public static event Action quitting;
    public static void Quit() => quitting?.Invoke();
}

public class GameObject
{
    public string tag;
    public int layer;
    public bool activeSelf = true;
    internal readonly List<Component> components = [];

    public GameObject()
    {
        AddComponent<Transform>();
        PlayerLoop.objects.Add(this);
    }

    public Transform transform => (Transform)components[0];
    /// <summary>
    /// Only the flag changes: the loop still sends messages to an inactive object's scripts and
    /// tests its colliders, which Unity would skip.
    /// </summary>
    public void SetActive(bool value) => activeSelf = value;

    public T AddComponent<T>() where T : Component, new()
    {
        var component = new T { gameObject = this };
        components.Add(component);
        return component;
    }
}

public class Component
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public bool CompareTag(string tag) => gameObject.tag == tag;
}

// A parent's position moves its children; only yaw turns forward and right.
public class Transform : Component
{
    public Transform parent;
    public Vector3 localPosition, localEulerAngles, localScale = new(1, 1, 1);
    float Yaw => localEulerAngles.y * MathF.PI / 180;

    public Vector3 position { get => localPosition + (parent?.position ?? default); set => localPosition = value - (parent?.position ?? default); }
    public Quaternion localRotation { get => new(localEulerAngles); set => localEulerAngles = value.angles; }
    public Vector3 forward => new(MathF.Sin(Yaw), 0, MathF.Cos(Yaw));
    public Vector3 right => new(MathF.Cos(Yaw), 0, -MathF.Sin(Yaw));
    public void Rotate(Vector3 eulers) => localEulerAngles += eulers;
}

public class MonoBehaviour : Component
{
    internal void Send(string message, params object[] args) =>
        GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
}

// Mass 1, no gravity or collision: the loop moves the body by its velocity.
public class Rigidbody : Component
{
    public Vector3 velocity;

    public void AddForce(float x, float y, float z) => velocity += new Vector3(x, y, z) * Time.deltaTime;
}

// A box of size around position + center.
public class Collider : Component
{
    public Vector3 size = new(1, 1, 1), center;
    public bool isTrigger;

    internal virtual Vector3 Size => size;

    // How far the point is outside the box grown by reach, on each axis.
    internal Vector3 Gap(Vector3 point, Vector3 reach)
    {
        var d = point - transform.position - center;
        var half = (Size + reach) * 0.5f;
        return new(Math.Abs(d.x) - half.x, Math.Abs(d.y) - half.y, Math.Abs(d.z) - half.z);
    }

    internal bool Overlaps(Collider other) => other.Gap(transform.position + center, Size) is { x: < 0, y: < 0, z: < 0 };
}

public class CharacterController : Collider
{
    public float height = 2;

    internal override Vector3 Size => new(1, height, 1);

    // One axis at a time; a step into a solid collider is taken back.
    public void Move(Vector3 motion)
    {
        foreach (var step in new Vector3[] { new(motion.x, 0, 0), new(0, motion.y, 0), new(0, 0, motion.z) })
        {
            transform.position += step;
            if (PlayerLoop.All<Collider>().Any(c => c != this && !c.isTrigger && Overlaps(c)))
            {
                transform.position -= step;
            }
        }
    }
}

public struct LayerMask
{
    public int value;
}

public static class Physics
{
    public static bool CheckSphere(Vector3 position, float radius, LayerMask layerMask) =>
        PlayerLoop.All<Collider>().Any(c => (layerMask.value >> c.gameObject.layer & 1) == 1
            && c.Gap(position, default) is var g && new Vector3(Math.Max(g.x, 0), Math.Max(g.y, 0), Math.Max(g.z, 0)).magnitude <= radius);

    public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance, LayerMask layerMask) =>
        Enumerable.Range(0, 101).Any(i => CheckSphere(origin + direction * (maxDistance * i / 100), 0, layerMask));
}

// The host's side: Unity's frame.
public static class PlayerLoop
{
    internal static readonly List<GameObject> objects = [];
    static List<(Collider, Collider)> touching = [];
    static HashSet<MonoBehaviour> started = [];

    internal static List<T> All<T>() => objects.SelectMany(o => o.components).OfType<T>().ToList();

    public static void Frame(string line)
    {
        SceneManager.Apply();
        (Input.last, Input.held) = (Input.held, line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
        var scripts = All<MonoBehaviour>();
        scripts.Where(started.Add).ToList().ForEach(s => s.Send("Start"));
        // FixedUpdate runs exactly once per frame here, while Unity runs it zero or more times to
        // keep a fixed timestep.
        scripts.ForEach(s => s.Send("FixedUpdate"));
        All<Rigidbody>().ForEach(b => b.transform.position += b.velocity * Time.deltaTime);
        scripts.ForEach(s => s.Send("Update"));
        // Each new overlap with a trigger, both ways: a's scripts get b.
        var colliders = All<Collider>();
        var now = colliders.SelectMany(a => colliders.Where(b => a != b && (a.isTrigger || b.isTrigger) && a.Overlaps(b)).Select(b => (a, b))).ToList();
        foreach (var (a, b) in now.Except(touching))
        {
            scripts.Where(s => s.gameObject == a.gameObject).ToList().ForEach(s => s.Send("OnTriggerEnter", b));
        }
        touching = now;
    }
}
