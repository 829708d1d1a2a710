// Stand-in for Unity's UnityEngine.SceneManagement: src imports the namespace but calls nothing in it.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
    }
}
