// A plain stand-in for the Unity engine, not the engine: objects, values, time, input and prefs.
// Nothing is rendered and no sound is played: what would be drawn or heard is held or printed.
namespace UnityEngine;

public class Object
{
    public string name;

    // Without a delay the object goes at once; with one, at the end of a frame once it has passed.
    public static void Destroy(Object obj, float t = 0f)
    {
        // Only a GameObject passes this cast; Unity also accepts a component and removes just it,
        // and destroys even undelayed objects after the current frame's updates.
        var gameObject = (GameObject)obj;
        gameObject.destroyAt = Math.Min(gameObject.destroyAt, PlayerLoop.time + t);
        if (t <= 0f)
        {
            PlayerLoop.objects.Remove(gameObject);
        }
    }

    public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
    {
        var source = original as GameObject;
        var copy = new GameObject(source.name + "(Clone)") { tag = source.tag };
        foreach (var component in source.components.Skip(1))
        {
            copy.Attach((Component)component.Clone());
        }
        // The rotation argument is ignored and child objects are not copied; Unity applies the
        // rotation and copies the hierarchy.
        copy.transform.position = position;
        copy.transform.localScale = source.transform.localScale;
        return copy as T;
    }

    public static T[] FindObjectsOfType<T>() where T : Object => PlayerLoop.objects.SelectMany(o => o.components).OfType<T>().ToArray();

    public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;

    internal Object Clone() => (Object)MemberwiseClone();
}

public class GameObject : Object
{
    public string tag = "Untagged";
    public readonly List<Component> components = new List<Component>();
    internal bool kept;
    internal float destroyAt = float.MaxValue;

    public GameObject(string name)
    {
        this.name = name;
        Attach(new Transform());
        PlayerLoop.objects.Add(this);
    }

    public Transform transform => (Transform)components[0];

    /// <summary>
    /// A tag that was never defined gives null here, unlike Unity, which throws.
    /// </summary>
    public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();

    public static GameObject[] FindGameObjectsWithTag(string tag) => PlayerLoop.objects.Where(o => o.tag == tag).ToArray();

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public T AddComponent<T>() where T : Component, new() => Attach(new T());

    public bool CompareTag(string tag) => this.tag == tag;

    internal T Attach<T>(T component) where T : Component
    {
        component.gameObject = this;
        components.Add(component);
        if (component is MonoBehaviour)
        {
            PlayerLoop.fresh.Add(component);
        }
        return component;
    }
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }

    public Transform transform => gameObject.transform;

    public T GetComponent<T>() => gameObject.GetComponent<T>();

    public bool CompareTag(string tag) => gameObject.CompareTag(tag);
}

public class MonoBehaviour : Component
{
}

public class Transform : Component
{
    public Vector3 position;
    public Vector3 localScale = new Vector3(1f, 1f, 1f);
    // Rotation is kept as Euler angles in degrees: x tilts down, y turns right.
    public Vector3 eulerAngles;
    public Transform parent;

    public Vector3 localPosition
    {
        // Ignores the parent's rotation and scale, which Unity applies.
        get => parent == null ? position : position - parent.position;
        set => position = parent == null ? value : parent.position + value;
    }

    public Transform GetChild(int index) => PlayerLoop.objects.Select(o => o.transform).Where(t => t.parent == this).ElementAt(index);

    public void Rotate(float xAngle, float yAngle, float zAngle) => eulerAngles += new Vector3(xAngle, yAngle, zAngle);

    public void LookAt(Vector3 worldPosition)
    {
        var d = worldPosition - position;
        eulerAngles = new Vector3(-Degrees(Math.Atan2(d.y, Math.Sqrt(d.x * d.x + d.z * d.z))), Degrees(Math.Atan2(d.x, d.z)), 0f);
    }

    static float Degrees(double radians) => (float)(radians * 180 / Math.PI);
}

public struct Vector3
{
    public float x, y, z;

    public Vector3(float x, float y, float z)
    {
        this.x = x;
        this.y = y;
        this.z = z;
    }

    public static Vector3 zero => new Vector3(0f, 0f, 0f);

    public float this[int index]
    {
        get => index == 0 ? x : index == 1 ? y : z;
        set => this = new Vector3(index == 0 ? value : x, index == 1 ? value : y, index == 2 ? value : z);
    }

    public float magnitude => MathF.Sqrt(x * x + y * y + z * z);

    public Vector3 normalized => magnitude > 1e-5f ? this * (1f / magnitude) : zero;

    public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp01(t);

    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

    public static Vector3 operator -(Vector3 a, Vector3 b) => a + -b;

    public static Vector3 operator -(Vector3 a) => a * -1f;

    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

    // Approximate, as in the engine.
    public static bool operator ==(Vector3 a, Vector3 b) => (a - b).magnitude < 1e-5f;

    public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);

    public override bool Equals(object other) => other is Vector3 v && this == v;

    public override int GetHashCode() => (x, y, z).GetHashCode();

    public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
}

public struct Quaternion
{
    public static Quaternion identity => new Quaternion();
}

public struct Color
{
    public float r, g, b, a;

    public Color(float r, float g, float b, float a = 1f)
    {
        this.r = r;
        this.g = g;
        this.b = b;
        this.a = a;
    }

    public static Color white => new Color(1f, 1f, 1f);
    public static Color red => new Color(1f, 0f, 0f);
    public static Color green => new Color(0f, 1f, 0f);
    public static Color gray => new Color(0.5f, 0.5f, 0.5f);

    public static Color Lerp(Color a, Color b, float t)
    {
        t = Mathf.Clamp01(t);
        return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
    }

    public override string ToString() => $"RGBA({r:F3}, {g:F3}, {b:F3}, {a:F3})";
}

public static class Mathf
{
    public static float Clamp01(float value) => Math.Clamp(value, 0f, 1f);

    public static int Clamp(int value, int min, int max) => Math.Clamp(value, min, max);

    public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);
}

public static class Time
{
    public static float timeScale = 1f;

    /// <summary>
    /// PlayerLoop sets it to 0.02 times timeScale for every message; in Unity, FixedUpdate reads
    /// the fixed step, which timeScale does not change.
    /// </summary>
    public static float deltaTime { get; internal set; }
}

public enum KeyCode
{
    Space,
    Escape,
    UpArrow,
    DownArrow,
    LeftArrow,
    RightArrow
}

public static class Input
{
    // Set by the host: the keys held, and those pressed on this frame.
    public static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();

    public static bool GetKeyDown(KeyCode key) => down.Contains(key);

    public static float GetAxis(string axisName) => axisName == "Horizontal"
        ? Axis(KeyCode.RightArrow, KeyCode.LeftArrow)
        : Axis(KeyCode.UpArrow, KeyCode.DownArrow);

    /// <summary>
    /// Jumps straight to -1, 0 or 1; Unity smooths keyboard axes over time.
    /// </summary>
    static float Axis(KeyCode positive, KeyCode negative) => (held.Contains(positive) ? 1f : 0f) - (held.Contains(negative) ? 1f : 0f);
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine("[log] " + message);

    /// <summary>
    /// Draws nothing; Unity draws the line in the Scene view.
    /// </summary>
    public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration, bool depthTest)
    {
    }
}

public static class Application
{
    public static int targetFrameRate;
    // Set by Quit, for the host to end the game.
    public static bool hasQuit;

    public static void Quit() => hasQuit = true;
}

public static class Cursor
{
    public static bool visible = true;
}

public static class QualitySettings
{
    public static int vSyncCount;
}

// Held in memory only: a new run of the game starts with nothing saved.
public static class PlayerPrefs
{
    internal static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

    public static int GetInt(string key, int defaultValue) => ints.TryGetValue(key, out var value) ? value : defaultValue;

    public static void SetInt(string key, int value) => ints[key] = value;
}

public class AudioClip : Object
{
}

public class AudioSource : Component
{
    public AudioClip clip;

    public void Play() => PlayOneShot(clip);

    public void PlayOneShot(AudioClip clip) => Console.WriteLine("[sound] " + clip.name);
}

public class Material : Object
{
    public Color color;
}

public class MeshRenderer : Component
{
    public Material sharedMaterial;
    Material own;

    // The first read makes the object's own copy.
    public Material material => own ??= sharedMaterial = (Material)sharedMaterial.Clone();
}

public class HeaderAttribute : Attribute
{
    public HeaderAttribute(string header)
    {
    }
}

public class RequireComponent : Attribute
{
    public RequireComponent(Type requiredComponent)
    {
    }
}
