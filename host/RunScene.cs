// "01 GamePlay": the run. The scene holds the ScenePlayController (with the drone and fever spawners
// it reads by GetComponent), its camera, input, pool, lanes, side markers, background, decoration
// spawners, the weapons' zone and the play canvas; the prefabs the pools instantiate are made once
// per start and registered in Assets.Prefabs under the names the run data uses
// (data/assets/DataResourceInGame.json).
// Each builder sets what reflection can't know in a short block and leaves the rest to Wiring.Fill.
using System.Collections.Generic;
using System.Linq;
using DigitalRuby.LightningBolt;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

public static class RunScene
{
    /// <summary>
    /// Register pairs this name with Build, so this string is what a scene load has to ask for to
    /// get the run.
    /// </summary>
    public const string Name = "01 GamePlay";

    // The road: five lanes, the car's limits and the row where enemies come in.
    static readonly float[] laneX = { -2.2f, -1.1f, 0f, 1.1f, 2.2f };
    /// <summary>
    /// Half the road's width, just past the outer lanes at ±2.2; Build places RoadZone at this x
    /// and hands its transform to every side marker as zoneMove.
    /// </summary>
    const float RoadHalfWidth = 2.3f;
    /// <summary>
    /// The height of the enemy spawn row and of the decoration spawn points: with the camera at y 0
    /// and CamSize 5 the view's top edge is y 5, so things come in 2 units above it.
    /// </summary>
    const float SpawnY = 7f;
    /// <summary>
    /// The orthographic half height of the run's camera, also used as its zoom-out size and, times
    /// the aspect, as zoneCam's x: on a 9:16 portrait screen that is 5 × 0.5625 = 2.8125, the
    /// view's right edge.
    /// </summary>
    const float CamSize = 5f;

    // The scene and its prefabs, which the run data (loaded with the DataController) names.
    public static void Register()
    {
        // The prefabs are made before the scene is registered because Build's play canvas reads
        // Assets.Prefabs["Run_JobElement"], which MakePrefabs puts there.
        MakePrefabs();
        Engine.RegisterScene(Name, Build);
    }

    /// <summary>
    /// Builds the scene's root objects one by one, sets the fields listed in the block near the
    /// end, then hands every root to Wiring.Fill with the whole root list.
    /// </summary>
    public static void Build()
    {
        GameObject play = new GameObject("ScenePlayController");
        ScenePlayController scene = play.AddComponent<ScenePlayController>();
        play.AddComponent<DroneSpawnController>();
        play.AddComponent<FeverSpawnController>();

        GameObject camObj = new GameObject("Main Camera");
        // The MainCamera tag is what Unity's Camera.main looks for.
        camObj.tag = "MainCamera";
        // Twelve units back along z puts the camera in front of everything built at z 0.
        camObj.transform.position = new Vector3(0f, 0f, -12f);
        Camera cam = camObj.AddComponent<Camera>();
        cam.orthographic = true;
        cam.orthographicSize = CamSize;
        // zoneCam sits at the view's right edge at the time of building, since cam.aspect follows
        // the screen the camera draws to.
        GameObject zoneCam = Node("zoneCam", camObj, CamSize * cam.aspect, 0f);
        CameraController camera = camObj.AddComponent<CameraController>();
        // The UI camera gets only its orthographic flag here; the play controller receives it as
        // uiCamera below.
        GameObject uiCam = new GameObject("UICamera");
        Camera uiCamera = uiCam.AddComponent<Camera>();
        uiCamera.orthographic = true;

        GameObject road = new GameObject("Road");
        // RoadZone's x is the road's half width, and the four side markers all share this one
        // transform.
        GameObject roadZone = Node("RoadZone", road, RoadHalfWidth, 0f);
        road.AddComponent<EventInGame>();
        road.AddComponent<PlayerInput>();
        road.AddComponent<SpawnEnemyController>();
        GameObject lanes = Node("Lanes", road);
        GameObject cols = Node("Cols", road);
        Transform[] spawnPoints = new Transform[laneX.Length];
        Transform[] colPoints = new Transform[laneX.Length];
        // One spawn point and one column point per lane, named Lane1 to Lane5 and Col1 to Col5 in
        // laneX order. Both arrays keep that order when they are handed to the lane and column
        // components.
        for (int i = 0; i < laneX.Length; i++)
        {
            spawnPoints[i] = Node("Lane" + (i + 1), lanes, laneX[i], SpawnY).transform;
            // Column points sit at y 0, 0.55 left of their lane: the middle lane at x 0 gives Col3
            // at -0.55, the same x as LaneRoadLeft.
            colPoints[i] = Node("Col" + (i + 1), cols, laneX[i] - 0.55f, 0f).transform;
        }
        LaneRacingController laneRacing = lanes.AddComponent<LaneRacingController>();
        DetechWhereCol detech = cols.AddComponent<DetechWhereCol>();
        List<DetectPositionSide> sides = new List<DetectPositionSide>();
        // Four markers in the order Left, Right, Top, Bottom, each named after its side, all bound
        // to the same RoadZone; the list keeps this order for listDetectSideMap.
        foreach (TypeSide side in new[] { TypeSide.Left, TypeSide.Right, TypeSide.Top, TypeSide.Bottom })
        {
            DetectPositionSide marker = Node("Side" + side, road).AddComponent<DetectPositionSide>();
            Wiring.Set(marker, "typeSide", side);
            Wiring.Set(marker, "zoneMove", roadZone.transform);
            sides.Add(marker);
        }
        // Two road markers at x -0.55 and 0.55 on either side of the middle lane, handed to the
        // play controller as listDetectLaneRoad.
        List<Transform> laneRoad = new List<Transform> { Node("LaneRoadLeft", road, -0.55f, 0f).transform, Node("LaneRoadRight", road, 0.55f, 0f).transform };

        GameObject pool = new GameObject("ObjectPoolManager");
        pool.AddComponent<ObjectPoolManager>();

        GameObject bg = new GameObject("Background");
        GameObject bgMain = Node("BgMain", bg);
        bgMain.AddComponent<MeshRenderer>();
        GameObject bgExtra = Node("BgExtra", bg);
        bgExtra.AddComponent<MeshRenderer>();
        // Only the main background shows at the start; the extra one is built inactive with its
        // own scroller.
        bgExtra.SetActive(false);
        BackgroundManager background = bg.AddComponent<BackgroundManager>();
        background.scrollBackgroundMain = bgMain.AddComponent<ScrollBackground>();
        background.scrollBackgroundExtra = bgExtra.AddComponent<ScrollBackground>();

        GameObject deco = new GameObject("Decorate");
        GameObject decoSpawn = Node("SpawnDecorate", deco);
        // The children of SpawnDecorate, SpawnLight and SpawnRockVolcano are later read back by
        // GetChild index, so their creation order (left, right, mid) has to match the fields they
        // are set into.
        Node("edgeLeft", decoSpawn, -3.4f, SpawnY);
        Node("edgeRight", decoSpawn, 3.4f, SpawnY);
        Node("mid", decoSpawn, 0f, SpawnY);
        GameObject lightSpawn = Node("SpawnLight", deco);
        Node("edgeLeft", lightSpawn, -3f, SpawnY);
        Node("edgeRight", lightSpawn, 3f, SpawnY);
        GameObject rockSpawn = Node("SpawnRockVolcano", deco);
        Node("mTransfSpawnRock", rockSpawn, 0f, SpawnY);
        SpawnDecorateController decorate = deco.AddComponent<SpawnDecorateController>();
        SpawnDecorate spawnDecorate = decoSpawn.AddComponent<SpawnDecorate>();
        SpawnLight spawnLight = lightSpawn.AddComponent<SpawnLight>();
        SpawnRockVolcano spawnRock = rockSpawn.AddComponent<SpawnRockVolcano>();

        // The weapons' zone: trigger boxes that ChangeSizeZoneBoxColliderWeapon keeps past the view's edges; bullets end in them.
        GameObject zoneWeapon = new GameObject("ZoneWeapon");
        // The zone component gets the run's camera, which the header comment says it uses to keep
        // the boxes past the view's edges.
        ChangeSizeZoneBoxColliderWeapon zone = zoneWeapon.AddComponent<ChangeSizeZoneBoxColliderWeapon>();
        Wiring.Set(zone, "cam", cam);
        // The field names double as the child names, and the first two, up and down, are the
        // horizontal boxes.
        string[] zoneSides = { "tranZoneUp", "tranZoneDown", "tranZoneLeft", "tranZoneRight" };
        for (int i = 0; i < zoneSides.Length; i++)
        {
            GameObject box = Node(zoneSides[i], zoneWeapon);
            box.tag = StringHelper.TAG_ZONE_WEAPON;
            // Up and down boxes are 40 wide and 2 high; left and right are 2 wide and 40 high.
            Collider(box, i < 2 ? 40f : 2f, i < 2 ? 2f : 40f);
            Wiring.Set(zone, zoneSides[i], box.transform);
        }

        // The canvas is built after the world objects but before the field block, and it is the
        // last of the roots passed to Fill.
        GameObject canvas = PlayCanvas();

        // What reflection can't know: the data, the lists and markers, the child positions above.
        scene.dataResource = Assets.Load<DataResourceInGame>("DataResourceInGame");
        scene.dataEnemyNormal = Assets.Load<DataEnemyNormal>("DataEnemyNormal");
        scene.cameraFollow = cam;
        scene.uiCamera = uiCamera;
        scene.listDetectSideMap = sides;
        scene.listDetectLaneRoad = laneRoad;
        Wiring.Set(camera, "cam", cam);
        Wiring.Set(camera, "zoneCam", zoneCam.transform);
        // The camera's movement ratio to the car is 3, and its zoom-out percentage is 90.
        Wiring.Set(camera, "ratioMoveCamAndVehicle", 3f);
        Wiring.Set(camera, "sizeCamZoomOutPer", 90f);
        // The zoom-out size equals the camera's starting orthographic size, so zooming out starts
        // from the built view.
        camera.sizeCamZoomOut = CamSize;
        // Enemy spawn points go in lane order, Lane1 at x -2.2 to Lane5 at x 2.2.
        Wiring.Set(laneRacing, "tranPositionSpawnEnemy", spawnPoints);
        detech.mTranLands = colPoints;
        Wiring.Set(spawnDecorate, "edgeLeft", decoSpawn.transform.GetChild(0));
        Wiring.Set(spawnDecorate, "edgeRight", decoSpawn.transform.GetChild(1));
        Wiring.Set(spawnDecorate, "mid", decoSpawn.transform.GetChild(2));
        Wiring.Set(spawnLight, "edgeLeft", lightSpawn.transform.GetChild(0));
        Wiring.Set(spawnLight, "edgeRight", lightSpawn.transform.GetChild(1));
        Wiring.Set(spawnRock, "mTransfSpawnRock", rockSpawn.transform.GetChild(0));
        // The decoration controller gets its three spawners in the order decorations, lights,
        // rocks.
        Wiring.Set(decorate, "lsSpawnDeco", new List<ISpawnDecorate> { spawnDecorate, spawnLight, spawnRock });
        // The enemy spawner was added to Road earlier without keeping a reference, so it is
        // fetched back here.
        SpawnEnemyController spawnEnemy = road.GetComponent<SpawnEnemyController>();
        // Enemy spawns may be offset between -1 and 1.
        Wiring.Set(spawnEnemy, "offsetSpawnMin", -1f);
        Wiring.Set(spawnEnemy, "offsetSpawnMax", 1f);

        // Every root made in Build is listed here and the same array is passed to each Fill call;
        // a new root object is passed to Fill only if it is added to this array.
        GameObject[] roots = { play, camObj, road, pool, bg, deco, zoneWeapon, canvas };
        foreach (GameObject root in roots)
            Wiring.Fill(root, roots);
    }

    // The play canvas: the HUD panels the view initialises, the job panel, the continue panel.
    static GameObject PlayCanvas()
    {
        // A null parent makes the canvas a scene root, and each UI node gets a RectTransform from
        // UI().
        GameObject canvas = UI("CanvasPlay", null);
        canvas.AddComponent<Canvas>();
        GameObject viewObj = UI("UIScenePlayView", canvas);
        GameObject info = UI("InfoPlayer", viewObj);
        GameObject boss = UI("UI_Boss", viewObj);
        GameObject enemy = UI("UI_Enemy", viewObj);
        GameObject drone = UI("UI_Drone", viewObj);
        GameObject droneElements = UI("droneElements", drone);
        // The drone panel holds exactly two drone elements, Drone0 and Drone1, which are handed to
        // the viewer and then hidden.
        DroneElement[] drones = { UI("Drone0", droneElements).AddComponent<DroneElement>(), UI("Drone1", droneElements).AddComponent<DroneElement>() };
        GameObject collection = UI("UI_ItemCollection", viewObj);
        GameObject job = UI("UI_Job", viewObj);
        GameObject cont = UI("PanelPlayContinue", viewObj);
        GameObject buyGem = UI("BuyGemContinue", cont);
        GameObject start = UI("animStartGame", viewObj);
        Animation startAnim = start.AddComponent<Animation>();
        // An empty clip is registered under the name PlayIn, so the start animation can be played
        // by that name.
        startAnim.AddClip(new AnimationClip { name = "PlayIn" }, "PlayIn");

        // Two images share the name iHP, one under InfoPlayer for the car and one under UI_Boss
        // for the boss, and each goes to its own viewer.
        Image hp = UI("iHP", info).AddComponent<Image>();
        Image armor = UI("iAmor", info).AddComponent<Image>();
        Image bossHp = UI("iHP", boss).AddComponent<Image>();

        UIScenePlayView view = viewObj.AddComponent<UIScenePlayView>();
        InfoPlayerController infoController = info.AddComponent<InfoPlayerController>();
        InfoPlayerViewer infoViewer = info.AddComponent<InfoPlayerViewer>();
        UI_BossController bossController = boss.AddComponent<UI_BossController>();
        UI_BossViewer bossViewer = boss.AddComponent<UI_BossViewer>();
        UI_EnemyController enemyController = enemy.AddComponent<UI_EnemyController>();
        enemy.AddComponent<UI_EnemyViewer>();
        UI_DroneController droneController = drone.AddComponent<UI_DroneController>();
        UI_DroneViewer droneViewer = drone.AddComponent<UI_DroneViewer>();
        UI_ItemCollectionController collectionController = collection.AddComponent<UI_ItemCollectionController>();
        collection.AddComponent<UI_ItemCollectionViewer>();
        UI_JobController jobController = job.AddComponent<UI_JobController>();
        JobView jobView = job.AddComponent<JobView>();
        UI_PanelPlayContinue panel = cont.AddComponent<UI_PanelPlayContinue>();
        BuyGemContinueController buyGemController = buyGem.AddComponent<BuyGemContinueController>();
        buyGem.AddComponent<BuyGemContinueView>();
        buyGem.AddComponent<BackObj>();

        // What reflection can't know: the panels by list and key, the prefabs, the count-down digits.
        Wiring.Set(view, "listUIGamePlay", new List<AbsController> { infoController, bossController, enemyController, droneController, collectionController });
        // The notify map has a single key, JOB_AND_MISSION, for the job controller.
        Wiring.Set(view, "listNotify", new Dictionary<IdNotifyInGame, AbsController> { { IdNotifyInGame.JOB_AND_MISSION, jobController } });
        Wiring.Set(view, "pnPlaycontinue", panel);
        view.animStartGame = startAnim;
        Wiring.Set(droneViewer, "droneElements", drones);
        foreach (DroneElement element in drones)
            element.gameObject.SetActive(false);
        // This needs the Run_JobElement prefab that MakePrefabs registered.
        Wiring.Set(jobView, "jobElement", Assets.Prefabs["Run_JobElement"].GetComponent<JobElement>());
        Wiring.Set(panel, "buyGemContinue", buyGemController);
        Wiring.Set(infoViewer, "iHP", hp);
        Wiring.Set(infoViewer, "iAmor", armor);
        Wiring.Set(bossViewer, "iHP", bossHp);
        // The boss panel fades in when the boss appears.
        CanvasGroup bossGroup = boss.AddComponent<CanvasGroup>();
        // The boss panel starts fully transparent.
        bossGroup.alpha = 0f;
        Wiring.Set(bossViewer, "canvasGroup", bossGroup);
        // The armor bar starts empty, while the HP bars keep their default full fill.
        armor.fillAmount = 0f;
        // Unity applies fillAmount only to Filled images, so all three bars are switched to that
        // type.
        hp.type = armor.type = bossHp.type = Image.Type.Filled;
        // Six digit sprites, count_0 to count_5, indexed by their number, go to the continue
        // panel.
        Sprite[] digits = new Sprite[6];
        for (int i = 0; i < digits.Length; i++)
            digits[i] = Assets.Load<Sprite>("count_" + i);
        Wiring.Set(panel, "listAvatarNumber", digits);
        // Each of the four buttons is a child of the continue panel with an Image, a
        // ButtonTouchHandler and a Button, and that Button is set into the panel's field of the
        // same name.
        foreach (string button in new[] { "btnPlayContinue", "btn_AdsToContinue", "btn_Free", "btnEndContinue" })
        {
            GameObject b = UI(button, cont);
            // The end button takes touches 0.8 s after the panel opens (I_IgnoreBuyGem turns it on).
            b.AddComponent<Image>().raycastTarget = button != "btnEndContinue";
            b.AddComponent<ButtonTouchHandler>();
            Wiring.Set(panel, button, b.AddComponent<Button>());
        }
        // The continue panel and its buy-gem child are hidden only after everything on them has
        // been added and set.
        buyGem.SetActive(false);
        cont.SetActive(false);
        return canvas;
    }

    // The prefabs of the pools, by the names DataResourceInGame uses, and those the scene's
    // components instantiate.
    static void MakePrefabs()
    {
        // Player.Start calls Register on every start, so clearing the list keeps the final Fill
        // loop to this start's prefabs.
        made.Clear();
        Fx("Fx_Head_Gun_Tempest", false);
        // The tempest body effect carries the lightning component; both tempest effects are saved
        // inactive without particles.
        Fx("Fx_Body_Gun_Tempest", false).AddComponent<LightingFiver>();
        Ship("Ship_Red");
        DemoShip("Ship_Demo");
        // A fever plane's path: its points, in order, from the right edge over the road and off to the left,
        // within the road's view (±sizeCamZoomOut), where a kill pays.
        for (int i = 1; i <= 3; i++)
        {
            // Worked through: for i = 1 the points are (6, 4), (0, 0), (-6, 4), (-12, 4), and for
            // i = 3 they are (6, 2), (0, 2), (-6, 2), (-12, 4). The middle points rise with i,
            // while the last point is the same for all three lines.
            GameObject line = Fx("Line_Plane_" + i, false);
            line.AddComponent<Spline>();
            Node("Point_0", line, 6f, 5f - i);
            Node("Point_1", line, 0f, i - 1f);
            Node("Point_2", line, -6f, 5f - i);
            Node("Point_3", line, -12f, 4f);
        }

        // Each ship bullet's idWeapon is its index here: Bullet_Ship_Blue gets 0 and
        // Bullet_Ship_Yellow gets 4.
        string[] shipBullets = { "Bullet_Ship_Blue", "Bullet_Ship_Green", "Bullet_Ship_Pink", "Bullet_Ship_Purple", "Bullet_Ship_Yellow" };
        for (int i = 0; i < shipBullets.Length; i++)
            Bullet<ShipBullet>(shipBullets[i]).idWeapon = (IdWeapon)i;
        Bullet<TempestBullet>("Bullet_Tempest");
        Bullet<EnemyBullet>("Bullet_Enemy");
        // Rapid, homing and drone bullets all use the base UbhBullet; only the name tells them
        // apart.
        Bullet<UbhBullet>("Bullet_Rapid");
        Bullet<PiercingBullet>("Bullet_Piercing");
        Bullet<AoeBullet>("Bullet_Aoe");
        Bullet<UbhBullet>("Bullet_Homing");
        Bullet<MissileBullet>("Bullet_Missile");
        Bullet<UbhBullet>("Bullet_Drone");
        Bullet<RocketDFA>("Bullet_Rocket_DFA");
        Bullet<UbhBulletEnemy>("Bullet_Drone_Boss");

        // Enemies 1, 5, 10, 14, 25 and 26 share the base controller and differ only in their
        // prefab name.
        foreach (int id in new[] { 1, 5, 10, 14, 25, 26 })
            Enemy<AbsEnemyController>("Enemy_" + id, "Enemy");
        // Enemy_2 fires IdWeapon 6 at speed 6 from a bullet wave, and Enemy_9 fires IdWeapon 11 at
        // speed 8 from a missile wave.
        Shooter<BulletEnemyWave>("Enemy_2", (IdWeapon)6, 6f);
        Shooter<MissileBossWave>("Enemy_9", (IdWeapon)11, 8f);
        // The two rival enemies also carry an AvatarEnemy.
        Enemy<RivalEnemy>("Enemy_13", "Enemy").AddComponent<AvatarEnemy>();
        Enemy<XP_RivalEnemy>("Enemy_28", "Enemy").AddComponent<AvatarEnemy>();
        Enemy<AbsPlanesController>("Enemy_40", "Enemy");
        Enemy<AbsPlanesController>("Enemy_41", "Enemy");
        // Traps use the same builder as enemies under the Trap tag, which also puts them on
        // EnemyLayer.
        foreach (int id in new[] { 7, 8, 29, 39 })
            Enemy<AbsEnemyController>("Trap_" + id, "Trap");
        // Helios must be built before HeliosH, because Helios registers Drone_Boss_Left,
        // Drone_Boss_Right and Lightning_Bolt, which HeliosH looks up in Assets.Prefabs.
        JunkyJeep(Boss<BossJunkyJeep, StateBossJunkyJeppController>("Boss_100"));
        JunkyJeep(Boss<BossJunkyJeep, StateBossJunkyJeppController>("Boss_101"));
        Helios(Boss<BossHelios, StateBossHelios>("Boss_102"));
        Dfa(Boss<BossDFA, StateBossDFA>("Boss_103"));
        HeliosH(Boss<BossHeliosH, StateBossHelios>("Boss_104"));

        GunDrone<NormalDroneController, NormalDroneWeaponController, NormalDroneBulletWave>("Drone_50");
        GunDrone<HomingDroneController, HomingDroneWeaponController, HomingDroneBulletWave>("Drone_57");
        GunDrone<MissileDroneController, MissileDroneWeaponController, MissileDroneBulletWave>("Drone_56");
        Drone<RepairlDroneController>("Drone_53");
        GameObject plasma = Drone<PlasmaDroneController>("Drone_51");
        plasma.AddComponent<LineRenderer>();
        // One shifted left by 8 makes the mask 256, which selects only EnemyLayer.
        plasma.GetComponent<PlasmaDroneController>().plasaLayer = 1 << EnemyLayer;
        // Spin returns the drone itself, so the saw's trigger circle sits on the drone root, not
        // on its turning body.
        Spin(Drone<SawDroneController>("Drone_52")).AddComponent<CircleCollider2D>().isTrigger = true;
        Spin(Drone<ShieldDroneController>("Drone_54"));
        Drone<NitroDroneController>("Drone_58");
        Drone<PowerUpDroneController>("Drone_59");
        Drone<RepDroneController>("Drone_60");
        Spin(Drone<FreezeDroneController>("Drone_55"));

        // Null entries are skipped, so the eleven slots give nine item prefabs; the index is used
        // only to walk the array.
        string[] items = { "Item_Gem", "Item_Mission", "Item_Booster", "Item_Armor", "Item_PowerUp", "Item_Magnet", null, null, "Item_Coin", "Item_Exp", "Item_Fever" };
        for (int i = 0; i < items.Length; i++)
        {
            if (items[i] != null)
                Item<AbsItemInGame>(items[i]);
        }
        // The double-score item is the one item with its own component type.
        Item<X2ScoreItem>("Item_X2");

        Fx("Fx_Crash", true).AddComponent<PSBulletCollider>();
        Fx("Fx_Explosion_Enemy", true).AddComponent<PS_Enemy>();
        Fx("Fx_Nitrous", true).AddComponent<PS_Enemy>();
        Fx("Fx_Explosion_Water", true).AddComponent<PS_Enemy>();
        Fx("Fx_X2_Score", true).AddComponent<DeactiveParticle>();
        Fx("Fx_Box_Rival", true).AddComponent<PSBoxRival>();
        Fx("Fx_Explosion_Missile_Boss", true).AddComponent<PS_Enemy>();
        // The missile warning gets its enemy data when it is made, not from Fill.
        Fx("Warning_Missile_Boss", true).AddComponent<WarningMissileBoss>().dataEnemy = Assets.Load<DataEnemy>("DataEnemy_Missile");
        Sprite<FxDroneFreeze>("Fx_Drone_Freeze");
        Sprite<FXFever2>("Fx_Fever2");
        // The six fever rocks are named Rock_Fever2_1 to Rock_Fever2_6.
        for (int i = 1; i <= 6; i++)
            Sprite<RockDeco>("Rock_Fever2_" + i);
        GameObject score = Fx("Score_Enemy", false);
        GameObject text = Node("textMesh", score);
        text.AddComponent<MeshRenderer>();
        // The score's TextMesh sits on a child node, so its MeshRenderer is added there as well.
        Wiring.Set(score.AddComponent<ScoreEnemy>(), "textMesh", text.AddComponent<TextMesh>());
        Fx("Bonus_Level", false).AddComponent<CloudManager>();

        for (int i = 0; i < 9; i++)
        {
            GameObject d = Fx("Deco_Forest_" + i, false);
            // Indices 0 to 3 become left decorations, 4 to 6 right ones and 7 to 8 center ones.
            // For example, Deco_Forest_5 gets DecorateRight and EDGE_RIGHT.
            AbsDecorateController c = i < 4 ? d.AddComponent<DecorateLeft>() : i < 7 ? (AbsDecorateController)d.AddComponent<DecorateRight>() : d.AddComponent<DecorandomCenter>();
            c.edgeSpawn = i < 4 ? EDGE_SPAWN.EDGE_LEFT : i < 7 ? EDGE_SPAWN.EDGE_RIGHT : EDGE_SPAWN.MID;
        }
        for (int i = 0; i < 2; i++)
            Fx("Light_Forest_" + i, false).AddComponent<AbsDecorateOutLaneController>();

        // The reward shower is made first because the job element holds its RewardShower. Both are
        // saved active, unlike the pooled objects.
        GameObject reward = Prefab("Run_RewardShower", null);
        reward.AddComponent<RectTransform>();
        reward.AddComponent<RewardShower>();
        Done(reward, true);
        GameObject jobElement = Prefab("Run_JobElement", null);
        jobElement.AddComponent<RectTransform>();
        Wiring.Set(jobElement.AddComponent<JobElement>(), "rewardUIShow", reward.GetComponent<RewardShower>());
        Done(jobElement, true);

        // Fill runs once per prefab in creation order, with no root list, after every prefab
        // exists and every field above is set.
        foreach (GameObject prefab in made)
            Wiring.Fill(prefab);
    }

    // The car: collider, guns (Guns, with the tempest wave 3), the drone slots, the dragon.
    static void Ship(string name)
    {
        // The car is tagged Player but stays on the default layer, since Prefab changes the layer
        // only for enemies and traps.
        GameObject ship = Prefab(name, "Player");
        GameObject anim = Node("Anim", ship);
        BoxCollider2D box = ship.AddComponent<BoxCollider2D>();
        box.size = new Vector2(0.9f, 1.6f);
        box.isTrigger = true;
        ship.AddComponent<Rigidbody2D>();
        // Four wave points: the main and two side points with 11 muzzles each, and the fourth with
        // 2 muzzles, which the tempest wave appended below uses.
        RedVehicleController car = Guns<RedVehicleController, MainGunAdvanceWave>(ship, 4);
        List<DronePosition> slots = new List<DronePosition>();
        for (int s = 0; s < 2; s++)
            slots.Add(new DronePosition { transPosition = Node("DroneSlot" + s, ship, s == 0 ? -1f : 1f, -0.3f).transform });
        GameObject dragon = Node("Dragon", ship);

        ItemVehicleController items = ship.AddComponent<ItemVehicleController>();
        ship.AddComponent<DetectWhereLane>();
        anim.AddComponent<SkeletonAnimation>();
        anim.AddComponent<AbsVehicleAni>();
        SkeletonAnimation dragonSkeleton = dragon.AddComponent<SkeletonAnimation>();
        Lazer lazer = Node("Lazer", dragon).AddComponent<Lazer>();
        lazer.m_Speed = 2f;
        lazer.m_Damage = 100f;
        lazer.m_FireRate = 0.1f;
        // The beam's mask is 256, which selects only EnemyLayer.
        Wiring.Set(lazer, "plasaLayer", (LayerMask)(1 << EnemyLayer));
        DragonFever2Controller dragonController = dragon.AddComponent<DragonFever2Controller>();
        GameObject tempestGun = Node("TempestGun", ship);
        tempestGun.AddComponent<Animation>();

        // What reflection can't know: the tempest wave after the side guns, the drone slots, the dragon.
        car.dragonFever2Controller = dragonController;
        // The tempest guns keep their inspector bullet (Bullet_Tempest), speed and clips.
        TempestGunBullet tempest = tempestGun.AddComponent<TempestGunBullet>();
        ((GunWeaponController)car.weaponController).listWave.Add(tempest);
        tempest.idWeapon = (IdWeapon)5;
        tempest.m_bulletSpeed = 8f;
        tempest.aniClipIn = new AnimationClip { name = "In" };
        tempest.aniClipOut = new AnimationClip { name = "Out" };
        tempest.aniShoot = new AnimationClip { name = "Shoot", length = 0.2f };
        // PublicInfoVehicle was added inside Guns, so it is fetched back here.
        ship.GetComponent<PublicInfoVehicle>().listDronePosition = slots;
        items.effectVehicle = Assets.Load<DataEffectVehicle>("DataEffectVehicle");
        dragonController.skeletonAnimation = dragonSkeleton;
        dragonController.appearAnimationName = "appear";
        dragonController.floatAnimationName = "float";
        dragonController.disappearAnimationName = "disappear";
        // The dragon is saved hidden while the car itself is saved active.
        dragon.SetActive(false);
        Done(ship, true);
    }

    // The garage's gun demo car (ShowGunDemo): the guns alone, which fire as it drives in place. Its
    // advance gun is the demo's main wave alone, whose homing rockets seek two cars driving to and fro ahead.
    static void DemoShip(string name)
    {
        GameObject ship = Prefab(name, "Player");
        // Guns builds three advance waves; removing two at index 1 leaves only the main advance
        // wave. The side wave components stay on their gun objects but are out of the list.
        List<UbhBaseShot> advance = ((AdvanceWeaponController)Guns<AbsVehicleDemoController, MainGunAdvanceDemo>(ship, 3).weaponAdvanceController).listWave;
        advance.RemoveRange(1, 2);
        // Two targets start at (-1, 5) and (1, 5), each with a range from -2 to 2.
        EnemyDemo[] targets = { Node("EnemyDemo0", ship, -1f, 5f).AddComponent<EnemyDemo>(), Node("EnemyDemo1", ship, 1f, 5f).AddComponent<EnemyDemo>() };
        foreach (EnemyDemo target in targets)
            target.v2_Range = new Vector2(-2f, 2f);
        ((MainGunAdvanceDemo)advance[0]).targets = System.Array.ConvertAll(targets, target => target.transform);
        // Prefab registered the demo car under its name, so this is the same object as ship.
        Done(Assets.Prefabs[name], true);
    }

    // A car's guns: the main wave 0 and side waves 1-2, each firing from the muzzles under its point in
    // listPointWave (the run's car has a fourth, the tempest's), and the advance gun's waves on the same points.
    static T Guns<T, TAdvance>(GameObject ship, int waves) where T : AbsVehicleController where TAdvance : MainGunAdvanceWave
    {
        List<Transform> points = new List<Transform>();
        for (int w = 0; w < waves; w++)
        {
            // Wave 0 sits at x 0, wave 1 at -0.35, wave 2 at 0.35, and a fourth wave, if asked
            // for, at 0; all of them sit 0.8 ahead.
            float x = w == 1 ? -0.35f : w == 2 ? 0.35f : 0f;
            GameObject point = Node("PointWave" + w, ship, x, 0.8f);
            int muzzles = w < 3 ? 11 : 2;
            for (int m = 0; m < muzzles; m++)
                Node("Muzzle" + m, point, m < 6 ? (m - 2.5f) * 0.12f : (m % 2 == 0 ? 1 : -1) * ((m - 5) / 2) * 0.12f, 0f);
            points.Add(point.transform);
        }
        // Six gun objects, each with six hidden effectGun children that the loop below collects as
        // its effects.
        string[] guns = { "MainGun", "SideGunLeft", "SideGunRight", "AdvanceMainGun", "AdvanceSideGunLeft", "AdvanceSideGunRight" };
        GameObject[] gunObjs = new GameObject[guns.Length];
        for (int g = 0; g < guns.Length; g++)
        {
            gunObjs[g] = Node(guns[g], ship);
            for (int f = 0; f < 6; f++)
                Node("effectGun" + f, gunObjs[g]).SetActive(false);
        }

        T car = ship.AddComponent<T>();
        PublicInfoVehicle info = ship.AddComponent<PublicInfoVehicle>();
        ship.AddComponent<VehicleUI>();
        GunWeaponController gun = ship.AddComponent<GunWeaponController>();
        AdvanceWeaponController advance = ship.AddComponent<AdvanceWeaponController>();

        // What reflection can't know: the abstract gun fields and the waves in order, the sides.
        car.weaponController = gun;
        car.weaponAdvanceController = advance;
        // Order matters: index 0 is the main wave and indexes 1 and 2 are the left and right
        // sides, for the normal list and for the advance list alike.
        gun.listWave = new List<UbhBaseShot> { gunObjs[0].AddComponent<MainGunBulletWave>(), Side<SideGunBulletWave>(gunObjs[1], TypeSideGun.LEFT), Side<SideGunBulletWave>(gunObjs[2], TypeSideGun.RIGHT) };
        advance.listWave = new List<UbhBaseShot> { gunObjs[3].AddComponent<TAdvance>(), gunObjs[4].AddComponent<SideGunAdvanceWave>(), gunObjs[5].AddComponent<SideGunAdvanceWave>() };
        // The side advance waves fire their inspector count and damage: a bullet each, at the advance gun's first-level damage.
        for (int w = 1; w < 3; w++)
        {
            advance.listWave[w].m_bulletNum = 1;
            ((SideGunAdvanceWave)advance.listWave[w]).m_damage = 28f;
        }
        // Every wave here is cast to MainGunBulletWave, so each wave type used in these lists must
        // derive from it or the cast throws. Each wave gets its own gun object's six effect nodes;
        // the tempest wave, added later, is not in this loop.
        foreach (UbhBaseShot wave in gun.listWave.Concat(advance.listWave))
            ((MainGunBulletWave)wave).effectGuns = Children(wave.gameObject);
        info.listPointWave = points;
        return car;
    }

    static T Side<T>(GameObject obj, TypeSideGun side) where T : SideGunBulletWave
    {
        T wave = obj.AddComponent<T>();
        wave.typeSideGun = side;
        return wave;
    }

    static T Bullet<T>(string name) where T : UbhBullet
    {
        GameObject bullet = Prefab(name, null);
        // ShipBullet and its subclasses get a child sprite; other bullets get none.
        if (typeof(ShipBullet).IsAssignableFrom(typeof(T)))
            Node("mSpriteBullet", bullet).AddComponent<SpriteRenderer>();
        // Every bullet has a 0.2 by 0.4 trigger box.
        Collider(bullet, 0.2f, 0.4f);
        T component = bullet.AddComponent<T>();
        Done(bullet, false);
        return component;
    }

    // An enemy car or trap: its collider, body sprite and hp bar (PublicInfoEnemy).
    static GameObject Enemy<T>(string name, string tag) where T : AbsEnemyController
    {
        GameObject enemy = Prefab(name, tag);
        Node("spEnemy", enemy).AddComponent<SpriteRenderer>();
        // The hp bar sits 1 above the enemy, and its first child, fillHP, is what PublicInfoEnemy
        // gets.
        GameObject hp = Node("go_HP", enemy, 0f, 1f);
        Node("fillHP", hp);
        Collider(enemy, 0.9f, 1.6f);
        PublicInfoEnemy info = enemy.AddComponent<PublicInfoEnemy>();
        T controller = enemy.AddComponent<T>();
        info.fillHP = hp.transform.GetChild(0).gameObject;
        controller.go_HP = hp;
        Done(enemy, false);
        // The GameObject is returned, so callers can add components such as AvatarEnemy.
        return enemy;
    }

    // A shooting enemy: its gun (mTransGun) turns toward the car and fires its wave from posShot.
    static void Shooter<T>(string name, IdWeapon bullet, float speed) where T : UbhBaseShot
    {
        GameObject enemy = Prefab(name, "Enemy");
        Node("spEnemy", enemy).AddComponent<SpriteRenderer>();
        GameObject gunObj = Node("mTransGun", enemy, 0f, 0.5f);
        // posShot sits 0.5 below the gun, which itself is 0.5 up, so before turning it is at the
        // enemy's origin.
        Node("posShot", gunObj, 0f, -0.5f);
        Node("effectGun", gunObj).SetActive(false);
        Collider(enemy, 0.9f, 1.6f);
        enemy.AddComponent<PublicInfoEnemy>();
        ShootEnemy controller = enemy.AddComponent<ShootEnemy>();
        GunWeaponController gun = enemy.AddComponent<GunWeaponController>();
        T wave = gunObj.AddComponent<T>();
        wave.idWeapon = bullet;
        wave.m_bulletSpeed = speed;
        gun.listWave = new List<UbhBaseShot> { wave };
        controller.weaponController = gun;
        Done(enemy, false);
    }

    static GameObject Boss<TBoss, TState>(string name) where TBoss : AbsBossController where TState : StateBossController
    {
        GameObject boss = Prefab(name, "Enemy");
        Node("spEnemy", boss).AddComponent<SpriteRenderer>();
        // Bosses get a 2.4 square trigger box and are saved inactive unless changed afterward, as
        // Dfa does.
        Collider(boss, 2.4f, 2.4f);
        boss.AddComponent<PublicInfoEnemy>();
        boss.AddComponent<SkeletonAnimation>();
        boss.AddComponent<TBoss>();
        boss.AddComponent<TState>();
        Done(boss, false);
        return boss;
    }

    // The Junky Jeep's Spine animation with its shot clip, and its twin guns firing enemy bullets.
    static void JunkyJeep(GameObject boss)
    {
        AbsBossController jeep = boss.GetComponent<AbsBossController>();
        jeep.aniController = boss.AddComponent<AniController>();
        jeep.aniController.skeletonAnimation = boss.GetComponent<SkeletonAnimation>();
        // The shot animation reference is made at runtime and carries only the name shoot.
        AnimationReferenceAsset shot = ScriptableObject.CreateInstance<AnimationReferenceAsset>();
        shot.name = "shoot";
        jeep.aniController.shoot = new[] { shot };
        GameObject gunObj = Node("gun", boss, 0f, -1f);
        JunkeyJeepBulletWave wave = gunObj.AddComponent<JunkeyJeepBulletWave>();
        wave.idWeapon = (IdWeapon)6;
        // The two shot points sit at x ±0.5 on the gun, each with its own hidden effect node.
        wave.listPosShot = new List<Transform> { Node("posShot0", gunObj, -0.5f).transform, Node("posShot1", gunObj, 0.5f).transform };
        wave.effectGuns = new[] { Node("effectGun0", gunObj), Node("effectGun1", gunObj) };
        GunWeaponController gun = boss.AddComponent<GunWeaponController>();
        gun.listWave = new List<UbhBaseShot> { wave };
        jeep.weaponController = gun;
    }

    // The DFA: its Spine driver, its attack states (infoAttack) and their mover, seven gun mounts
    // (machine guns 0-4, rocket launchers 5-6 with their fake rockets) and its shield. Saved
    // active: its Init starts coroutines before the pool shows it.
    static void Dfa(GameObject boss)
    {
        BossDFA dfa = boss.GetComponent<BossDFA>();
        dfa.aniController = boss.AddComponent<BossDFAAniController>();
        dfa.aniController.skeletonAnimation = boss.GetComponent<SkeletonAnimation>();
        boss.AddComponent<BossHMoveController>();
        dfa.infoAttack = Assets.Load<DataInfoAttackBoss>("DataInfoAttack_DFA");
        List<SlotAttack> slots = new List<SlotAttack>();
        for (int i = 0; i < 7; i++)
            slots.Add(new SlotAttack { weapon = Node("slot" + i, boss, (i - 3) * 0.25f, -1f).AddComponent<BossWeaponController>() });
        Wiring.Set(dfa, "lstSlotAttack", slots);
        Wiring.Set(dfa, "rocketsFake", new List<RocketDFAFake> { Node("rocket5", boss, -0.3f, -0.5f).AddComponent<RocketDFAFake>(), Node("rocket6", boss, 0.3f, -0.5f).AddComponent<RocketDFAFake>() });
        CircleCollider2D shield = Node("shield", boss).AddComponent<CircleCollider2D>();
        shield.radius = 1.5f;
        shield.isTrigger = true;
        dfa.mColliderShield = shield;
        // Boss already saved the prefab inactive and listed it, so this only turns it back on.
        boss.SetActive(true);
    }

    // The Helios boss's two side drones, their places beside it and the bolts that tie them to it.
    static void Helios(GameObject boss)
    {
        BossHelios helios = boss.GetComponent<BossHelios>();
        // The drones and the bolt are made here as prefabs of their own, registered under these
        // names.
        helios.droneLeft = DroneBoss("Drone_Boss_Left");
        helios.droneRight = DroneBoss("Drone_Boss_Right");
        helios.lightningBolt = Fx("Lightning_Bolt", false).AddComponent<LightningBoltScript>();
        helios.posDroneLeft = Node("posDroneLeft", boss, -1.6f, -0.4f).transform;
        helios.posDroneRight = Node("posDroneRight", boss, 1.6f, -0.4f).transform;
        // The connection points are stored as GameObjects, while the drone places are stored as
        // transforms.
        helios.posConnectDrone1 = Node("posConnectDrone1", boss, -0.8f, 0f);
        helios.posConnectDrone2 = Node("posConnectDrone2", boss, 0.8f, 0f);
    }

    // A boss drone firing its pattern's bullets (Bullet_Drone_Boss) down the road.
    static GameObject DroneBoss(string name)
    {
        GameObject drone = Prefab(name, null);
        GameObject gun = Node("gun", drone, 0f, -0.4f);
        DroneBossWave wave = gun.AddComponent<DroneBossWave>();
        wave.idWeapon = (IdWeapon)14;
        wave.m_bulletSpeed = 6f;
        // The wave turns 180 and shoots from the gun node, 0.4 below the drone.
        wave.rotate = 180f;
        wave.posShot = gun.transform;
        drone.AddComponent<DroneBoss>().bulletEnemyWaves = wave;
        Done(drone, false);
        return drone;
    }

    // The HeliosH: the Helios's drones and bolts, its rocket clips (start, loop, end), its attack
    // states (infoAttack) and their mover, and two rocket slots that ride on the drones' guns.
    static void HeliosH(GameObject boss)
    {
        BossHeliosH helios = boss.GetComponent<BossHeliosH>();
        // These are the same drone and bolt prefabs Helios registered, shared rather than rebuilt.
        helios.droneLeft = Assets.Prefabs["Drone_Boss_Left"];
        helios.droneRight = Assets.Prefabs["Drone_Boss_Right"];
        helios.lightningBolt = Assets.Prefabs["Lightning_Bolt"].GetComponent<LightningBoltScript>();
        helios.posDroneLeft = Node("posDroneLeft", boss, -1.6f, -0.4f).transform;
        helios.posDroneRight = Node("posDroneRight", boss, 1.6f, -0.4f).transform;
        helios.posConnectDrone1 = Node("posConnectDrone1", boss, -0.8f, 0f);
        helios.posConnectDrone2 = Node("posConnectDrone2", boss, 0.8f, 0f);
        // The two effect nodes are children of the drone place nodes and are saved hidden.
        helios.effectGuns = new[] { Node("effectGun0", helios.posDroneLeft.gameObject), Node("effectGun1", helios.posDroneRight.gameObject) };
        foreach (GameObject fx in helios.effectGuns)
            fx.SetActive(false);
        helios.aniController = boss.AddComponent<BossHeliosAniController>();
        helios.aniController.skeletonAnimation = boss.GetComponent<SkeletonAnimation>();
        helios.aniController.shoot = new AnimationReferenceAsset[3];
        // The clip names go in order: index 0 is start, 1 is loop, 2 is end.
        string[] clips = { "shoot_start", "shoot", "shoot_end" };
        for (int i = 0; i < clips.Length; i++)
        {
            helios.aniController.shoot[i] = ScriptableObject.CreateInstance<AnimationReferenceAsset>();
            helios.aniController.shoot[i].name = clips[i];
        }
        boss.AddComponent<BossHMoveController>();
        helios.infoAttack = Assets.Load<DataInfoAttackBoss>("DataInfoAttack_HeliosH");
        Wiring.Set(helios, "lstSlotAttack", new List<SlotAttack> { new SlotAttack { weapon = Node("slotLeft", boss).AddComponent<BossWeaponController>() }, new SlotAttack { weapon = Node("slotRight", boss).AddComponent<BossWeaponController>() } });
    }

    // A drone (listObjDrone by DataConfig.HASH_ID_DRONE): gun drones fire their wave from the
    // points in PublicInforDrone.listTransPointAttack.
    static GameObject Drone<T>(string name) where T : BaseDroneController
    {
        GameObject drone = Prefab(name, null);
        GameObject points = Node("Points", drone, 0f, 0.3f);
        for (int i = 0; i < 7; i++)
            Node("Point" + i, points, (i - 3) * 0.1f, 0f);
        PublicInforDrone info = drone.AddComponent<PublicInforDrone>();
        // Unity puts the Points node's own transform first in this array, and RemoveAt(0) drops
        // it, so only the seven points remain.
        info.listTransPointAttack = new List<Transform>(points.GetComponentsInChildren<Transform>(true));
        info.listTransPointAttack.RemoveAt(0);
        drone.AddComponent<T>();
        Done(drone, false);
        return drone;
    }

    // The turning body (RotateItem) of the saw, shield and freeze drones.
    static GameObject Spin(GameObject drone)
    {
        Node("Body", drone).AddComponent<RotateItem>();
        return drone;
    }

    static void GunDrone<T, TWeapon, TWave>(string name) where T : BaseDroneController where TWeapon : AbsWeaponController where TWave : UbhBaseShot
    {
        // Drone already saved and listed this prefab; the gun parts added afterward are still
        // covered by the final Fill.
        GameObject drone = Drone<T>(name);
        GameObject gunObj = Node("Gun", drone);
        TWeapon weapon = drone.AddComponent<TWeapon>();
        TWave wave = gunObj.AddComponent<TWave>();
        // Gun drones fire IdWeapon 12 at speed 10.
        wave.idWeapon = (IdWeapon)12;
        wave.m_bulletSpeed = 10f;
        // The normal drone lights one muzzle flash per bullet (up to 4).
        if (wave is NormalDroneBulletWave normal)
        {
            for (int f = 0; f < 4; f++)
                Node("effectGun" + f, gunObj).SetActive(false);
            normal.effectGuns = Children(gunObj);
        }
        Wiring.Set(weapon, "listWave", new List<UbhBaseShot> { wave });
        // The controller is fetched by the same type T that Drone added.
        drone.GetComponent<T>().weaponController = weapon;
    }

    static void Item<T>(string name) where T : AbsItemInGame
    {
        GameObject item = Prefab(name, "Item");
        CircleCollider2D circle = item.AddComponent<CircleCollider2D>();
        // Items are caught by a trigger circle of radius 0.4 under the Item tag.
        circle.radius = 0.4f;
        circle.isTrigger = true;
        item.AddComponent<T>();
        Done(item, false);
    }

    // A pooled effect or object of listObjInGame (saved inactive: InitGameObj never deactivates).
    static GameObject Fx(string name, bool particles)
    {
        GameObject fx = Prefab(name, null);
        if (particles)
            fx.AddComponent<ParticleSystem>();
        // Passing false for particles leaves a bare inactive object, which callers then give their
        // own component.
        Done(fx, false);
        return fx;
    }

    static void Sprite<T>(string name) where T : Component
    {
        // A sprite object with one given component, saved inactive.
        GameObject obj = Prefab(name, null);
        obj.AddComponent<SpriteRenderer>();
        obj.AddComponent<T>();
        Done(obj, false);
    }

    /// <summary>
    /// Every prefab made during a start, in creation order, so MakePrefabs can run Fill over them
    /// at its end.
    /// </summary>
    static readonly List<GameObject> made = new List<GameObject>();

    // The layer of enemies and traps, which the beams (plasma drone, dragon) hit.
    const int EnemyLayer = 8;

    static GameObject Prefab(string name, string tag)
    {
        GameObject prefab = Engine.CreatePrefab(name);
        if (tag != null)
            prefab.tag = tag;
        // Only the Enemy and Trap tags move a prefab onto EnemyLayer, which the beam masks select.
        if (tag == "Enemy" || tag == "Trap")
            prefab.layer = EnemyLayer;
        // A second prefab with the same name replaces the first under that key.
        Assets.Prefabs[name] = prefab;
        return prefab;
    }

    static void Done(GameObject prefab, bool active)
    {
        made.Add(prefab);
        // The active flag is the state the prefab is saved in; the callers above pass true only
        // for the two cars and the two reward UI prefabs.
        prefab.SetActive(active);
    }

    static void Collider(GameObject obj, float width, float height)
    {
        // Every box built here is a trigger.
        BoxCollider2D box = obj.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = true;
    }

    static GameObject[] Children(GameObject parent)
    {
        // Only direct children are collected, in their sibling order, so nested nodes are left
        // out.
        GameObject[] children = new GameObject[parent.transform.childCount];
        for (int i = 0; i < children.Length; i++)
            children[i] = parent.transform.GetChild(i).gameObject;
        return children;
    }

    static GameObject Node(string name, GameObject parent, float x = 0f, float y = 0f)
    {
        GameObject node = new GameObject(name);
        if (parent != null)
            node.transform.SetParent(parent.transform, false);
        node.transform.localPosition = new Vector3(x, y, 0f);
        return node;
    }

    static GameObject UI(string name, GameObject parent)
    {
        GameObject node = new GameObject(name);
        if (parent != null)
            node.transform.SetParent(parent.transform, false);
        // Adding a RectTransform replaces the node's plain Transform, after the parent has been
        // set.
        node.AddComponent<RectTransform>();
        return node;
    }
}
