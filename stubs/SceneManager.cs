// Stand-in for the Unity engine: scene loading by build index, carried out at the end of the frame.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex)
        {
            Engine.RequestLoad(sceneBuildIndex, null);
        }

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            AsyncOperation op = new AsyncOperation();
            Engine.RequestLoad(sceneBuildIndex, op);
            return op;
        }
    }
}
