// Stand-in for Unity's UnityEngine.SceneManagement: scenes by name. A load (sync or async)
// happens at the start of the next frame: the scene's objects go (but DontDestroyOnLoad ones)
// and the builder the host registered (Engine.RegisterScene) makes the new scene.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        private readonly string sceneName;

        internal Scene(string name)
        {
            sceneName = name;
        }

        public string name { get { return sceneName ?? ""; } }
    }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            Loop.RequestLoad(sceneName, null);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            AsyncOperation op = new AsyncOperation();
            Loop.RequestLoad(sceneName, op);
            return op;
        }

        public static Scene GetActiveScene()
        {
            return new Scene(Loop.activeSceneName);
        }
    }
}
