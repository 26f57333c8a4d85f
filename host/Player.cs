// The Unity player's part: the scenes it can load and the first frames after the start.
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Player
{
    public const string StartScene = "Start";

    public static void Start()
    {
        Engine.Reset();
        Engine.RegisterScene(StartScene, Scenes.BuildStart);
        SceneManager.LoadScene(StartScene);
        Engine.Step();
    }
}
