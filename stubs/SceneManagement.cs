// Stand-in for Unity's scene manager and TextMeshPro, not Unity's code.
namespace UnityEngine.SceneManagement
{
    public record struct Scene(int buildIndex);

    public static class SceneManager
    {
        // The host's scene builders.
        public static readonly List<Action> scenes = [];
        static Scene active;
        static int? pending;

        public static Scene GetActiveScene() => active;
        public static void LoadScene(int sceneBuildIndex) => pending = sceneBuildIndex;

        // Before a frame: drops all objects and builds the scene asked for.
        internal static void Apply()
        {
            if (pending is int index)
            {
                pending = null;
                PlayerLoop.objects.Clear();
                active = new(index);
                scenes[index]();
            }
        }
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.MonoBehaviour
    {
    }
}
