// Stand-in for the Unity player (not a Unity API): the few calls the host and the tests use to
// run the scripts. Everything else the scripts see is Unity's own API.
//
//   Engine.RegisterScene(name, build)  the builder makes the scene's objects; SceneManager.LoadScene
//                                      and LoadSceneAsync(name) run it at the start of the next frame,
//                                      after destroying the old scene's objects (but DontDestroyOnLoad
//                                      ones). Awake/OnEnable of the built objects run once the builder
//                                      has returned, so it can set references first, as a scene file does.
//   Engine.Step()                      one frame of 1/60 s unscaled time, in this order: advance Time;
//                                      input edges from what the host set (Input.SetPointer, Input.PressKey);
//                                      pending scene loads; Start for new behaviours; Update; due
//                                      Invokes and coroutines; trigger checks (OnTriggerEnter2D);
//                                      end-of-frame destroys.
//   Engine.Run(seconds)                steps frames until that much unscaled game time has passed.
//   Engine.Reset()                     destroys every object (DontDestroyOnLoad ones too), sets time back
//                                      to 0 and timeScale to 1, clears scene registrations, input, the
//                                      screen size and QuitRequested, and makes PlayerPrefs read their file
//                                      again (so a test that points PLAYERPREFS_PATH elsewhere starts clean).
//   Engine.QuitRequested               set by Application.Quit.
//   Engine.CreatePrefab(name)          a GameObject that is an asset, outside any scene: no messages run on
//                                      it or its components. A GameObject made with `new GameObject()` and
//                                      then parented under it (transform.SetParent) becomes part of the asset;
//                                      parent it before adding components. Object.Instantiate clones it into
//                                      the active scene, where the clone gets Awake/OnEnable at once (if
//                                      active) and Start before its first Update.
//   Engine.RegisterResource(path, asset) an asset the host made (a prefab, say) that Resources.Load(path)
//                                      returns, as if it lay in a Resources folder; Reset forgets them.
//   Engine.SendApplicationPause(bool)  sends OnApplicationPause(paused) to the active scripts, as the
//                                      player does when the app goes to or comes back from the background.
//
// Also host-facing, beside the Unity types they belong to: Input.SetPointer(Vector3 screenPosition,
// bool pressed), Input.PressKey(KeyCode), settable Screen.width/height (default 1080x1920),
// Random.InitState(seed) / Random.seed, AnimationClip.length, and Unity's own Sprite.Create,
// Texture2D(w, h), AudioClip.Create and TextAsset(string) for making assets.
using System;

namespace UnityEngine
{
    public static class Engine
    {
        public static bool QuitRequested;

        public static void RegisterScene(string name, Action build)
        {
            Loop.sceneBuilders[name] = build;
        }

        public static void Step()
        {
            Loop.Step();
        }

        public static void Run(float seconds)
        {
            double end = Time.realtimeSinceStartup + (double)seconds - Time.FrameSeconds * 0.5;
            while (Time.realtimeSinceStartup < end)
                Loop.Step();
        }

        public static void Reset()
        {
            Loop.Reset();
            Resources.registered.Clear();
            Time.Reset();
            Input.Reset();
            PlayerPrefs.Reset();
            Screen.width = Screen.DefaultWidth;
            Screen.height = Screen.DefaultHeight;
            QuitRequested = false;
        }

        public static GameObject CreatePrefab(string name)
        {
            return new GameObject(name, true);
        }

        public static void RegisterResource(string path, Object asset)
        {
            Resources.registered[path] = asset;
        }

        public static void SendApplicationPause(bool paused)
        {
            Loop.SendToAll("OnApplicationPause", paused);
        }
    }
}
