// The Unity player's part: the scenes it can load and the first frames after the start.
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Player
{
    public const string StartScene = "Start";

    public static void Start()
    {
        Engine.Reset();
        Assets.Clear();
        Engine.RegisterScene(StartScene, Scenes.BuildStart);
        Engine.RegisterScene(MenuScene.Name, MenuScene.Build);
        RunScene.Register();
        Engine.RegisterResource("DataController", Boot.DataControllerPrefab());
        SceneManager.LoadScene(StartScene);
        Engine.Step();
    }
}
