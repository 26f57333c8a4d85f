// The scene builders: each makes what the Unity scene of that name holds.
using UnityEngine;

public static class Scenes
{
    public static void BuildStart()
    {
        new GameObject("StartSceneLoader").AddComponent<StartSceneLoader>();
    }
}
