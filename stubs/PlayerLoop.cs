// A plain stand-in for the Unity engine's player loop, not the engine: the host runs it one frame
// at a time, and it sends the scripts their messages by name, as the engine does.
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine;

public static class PlayerLoop
{
    public const float fixedDeltaTime = 0.02f;
    public static readonly List<GameObject> objects = new List<GameObject>();
    internal static readonly List<Component> fresh = new List<Component>();
    internal static float time;
    internal static int? sceneToLoad;

    // A new run of the game: nothing in play, nothing saved and no scenes registered.
    public static void Reset()
    {
        objects.Clear();
        fresh.Clear();
        SceneManager.scenesInBuild.Clear();
        PlayerPrefs.ints.Clear();
        sceneToLoad = null;
        time = 0f;
        Time.timeScale = 1f;
        Application.hasQuit = false;
    }

    public static void RunFrame()
    {
        LoadAndStart();
        Time.deltaTime = fixedDeltaTime * Time.timeScale;
        time += Time.deltaTime;
        Send("FixedUpdate");
        Physics.Simulate(Time.deltaTime);
        Send("Update");
        objects.RemoveAll(o => o.destroyAt <= time);
        LoadAndStart();
    }

    // A scene asked for replaces every object not kept; then new behaviours get Awake, then Start.
    static void LoadAndStart()
    {
        if (sceneToLoad is int index)
        {
            sceneToLoad = null;
            objects.RemoveAll(o => !o.kept);
            SceneManager.activeIndex = index;
            SceneManager.scenesInBuild[index]();
        }
        while (fresh.Count > 0)
        {
            var behaviours = fresh.ToList();
            fresh.Clear();
            behaviours.ForEach(b => Call(b, "Awake"));
            behaviours.ForEach(b => Call(b, "Start"));
        }
    }

    static void Send(string message) => objects.SelectMany(o => o.components).ToList().ForEach(c => Call(c, message));

    internal static void Send(GameObject gameObject, string message, object argument) =>
        gameObject.components.ToList().ForEach(c => Call(c, message, argument));

    static void Call(Component component, string message, params object[] arguments)
    {
        if (component is MonoBehaviour && objects.Contains(component.gameObject))
        {
            component.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(component, arguments);
        }
    }
}
