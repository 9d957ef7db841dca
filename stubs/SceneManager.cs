// A plain stand-in for the Unity engine's scene manager, not the engine: the host registers each
// scene of the build as code that makes its objects.
namespace UnityEngine.SceneManagement;

public struct Scene
{
    public int buildIndex;
}

public static class SceneManager
{
    public static readonly List<Action> scenesInBuild = new List<Action>();
    internal static int activeIndex;

    public static int sceneCountInBuildSettings => scenesInBuild.Count;

    public static Scene GetActiveScene() => new Scene { buildIndex = activeIndex };

    // Loads at the end of the frame, or before the next one when asked between frames.
    public static void LoadScene(int sceneBuildIndex) => PlayerLoop.sceneToLoad = sceneBuildIndex;
}
