// What the start needs before "00 MainMenu": the DataController prefab that Context.Init
// instantiates from Resources, with the services it holds as the Unity prefab would.
using UnityEngine;

/// <summary>
/// Builds the root by hand: DataController and UserProfileController sit on the root, and each
/// service sits on a child of its own. The services are assigned first, then the data assets and
/// prefabs, then Wiring.Fill runs, and the popup manager's children are regrouped last.
/// </summary>
public static class Boot
{
    public static GameObject DataControllerPrefab()
    {
        GameObject root = Engine.CreatePrefab("DataController");
        DataController data = root.AddComponent<DataController>();
        root.AddComponent<UserProfileController>();
        data.musicController = Service<MusicController>(root);
        data.audioAssitant = Service<AudioAssistant>(root);
        data.inAppController = Service<InAppController>(root);
        data.energyRegener = Service<EnergyRegener>(root);
        data.leaderboarderRegener = Service<LeaderBoardRegener>(root);
        data.pushNotifiManager = Service<PushNotificationManager>(root);
        data.videoRewardController = Service<VideoRewardController>(root);
        data.rateController = Service<RateController>(root);
        data.sceneLoader = Service<LoadingSceneController>(root);
        // Service names the child after its type ("Canvas"). The rename gives the global canvas
        // the name its paths show.
        data.canvasGlobal = Service<Canvas>(root);
        data.canvasGlobal.name = "CanvasGlobal";
        GameObject canvas = data.canvasGlobal.gameObject;
        // The canvas child carries a RectTransform, so every service added under it gets one too,
        // through Service's parent check.
        data.popUpManager = Service<PopUpManager>(canvas);
        data.exchangecontroller = Service<ExchangeController>(canvas);
        data.spawnCurrency = Service<SpawnCurrrency>(canvas);
        data.fxHeartSpawner = Service<FXHeartSpawner>(canvas);

        // What reflection can't know: the data files, the prefabs, the popup's own root, the clips.
        data.dataInput = Assets.Load<DataInputController>("DataInputController");
        // This prefab is registered before DataResource loads, because Assets resolves a
        // GameObject field by indexing Prefabs, and that indexer throws for a name not yet added.
        Assets.Prefabs["FxReward"] = Engine.CreatePrefab("FxReward");
        data.dataResource = Assets.Load<DataResource>("DataResource");
        data.counterObject = Engine.CreatePrefab("Counter").AddComponent<CounterRegen>();
        // The BackObj service's object becomes the popup root. It starts inactive, so nothing
        // under it is on screen until it is shown.
        GameObject popUp = Service<BackObj>(canvas).gameObject;
        popUp.name = "popUp";
        popUp.SetActive(false);
        Wiring.Set(data.popUpManager, "popUp", popUp);
        Wiring.Set(data.spawnCurrency, "prefabIcon", Engine.CreatePrefab("Icon").AddComponent<UnityEngine.UI.Image>());
        Wiring.Set(data.fxHeartSpawner, "prefabHeart", Engine.CreatePrefab("Heart"));
        // The array is sized to the song list, with one clip per song loaded by its songName.
        // Assets caches by name, so two songs with the same name share one clip.
        data.musicController.songClips = new AudioClip[data.dataInput.listSongDatas.Length];
        for (int i = 0; i < data.musicController.songClips.Length; i++)
            data.musicController.songClips[i] = Assets.Load<AudioClip>(data.dataInput.listSongDatas[i].songName);
        data.musicController.bossFightClip = Assets.Load<AudioClip>("boss_fight");
        foreach (string sound in new[] { "Dragonlaser_start", "Dragonlaser_loop", "Dragonlaser_end" })
            data.audioAssitant.sounds.Add(new AudioAssistant.Sound { name = sound, clips = new[] { Assets.Load<AudioClip>(sound) } });

        // Wiring.Fill runs after every explicit assignment above, over the whole root hierarchy.
        Wiring.Fill(root);
        // Direct children of the PopUpManager, inactive ones included, are moved under the popup
        // root. The root itself is skipped so it is never made its own child.
        foreach (Transform leaf in data.popUpManager.GetComponentsInChildren<Transform>(true))
        {
            if (leaf.parent == data.popUpManager.transform && leaf != popUp.transform)
                leaf.SetParent(popUp.transform, false);
        }
        return root;
    }

    // A service on a child object of its own, named after its type, as the scene's hierarchy has it.
    static T Service<T>(GameObject parent) where T : Component
    {
        GameObject child = new GameObject(typeof(T).Name);
        child.transform.SetParent(parent.transform, false);
        // UI parents and the Canvas itself get a RectTransform, so services on a canvas live in UI
        // space like the rest of its tree.
        if (parent.transform is RectTransform || typeof(T) == typeof(Canvas))
            child.AddComponent<RectTransform>();
        return child.AddComponent<T>();
    }
}
