// Stand-in for Unity's UnityEngine.SceneManagement.SceneManager: loading goes through a hook the host sets.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Set by the host to build the named scene (a build index arrives as its number in text).
        public static System.Action<string> SceneLoader;

        public static void LoadScene(string sceneName)
        {
            if (SceneLoader != null) SceneLoader(sceneName);
            else Debug.Log("LoadScene " + sceneName + " (no scene loader set)");
        }

        public static void LoadScene(int sceneBuildIndex) { LoadScene(sceneBuildIndex.ToString()); }
    }
}
