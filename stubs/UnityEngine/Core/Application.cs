// Stand-in for Unity's UnityEngine.Application and Screen: the app version, OpenURL (logged),
// Quit (raises Engine.QuitRequested) and the screen size the host sets (default 1080x1920).
namespace UnityEngine
{
    public static class Application
    {
        public static string version { get { return "1.0"; } }

        public static bool isPlaying { get { return true; } }

        public static void OpenURL(string url)
        {
            Debug.Log("Application.OpenURL: " + url);
        }

        public static void Quit()
        {
            Debug.Log("Application.Quit");
            Engine.QuitRequested = true;
        }
    }

    public static class Screen
    {
        internal const int DefaultWidth = 1080;
        internal const int DefaultHeight = 1920;

        // Settable by the host (Unity's are read-only).
        public static int width { get; set; } = DefaultWidth;

        public static int height { get; set; } = DefaultHeight;
    }
}
