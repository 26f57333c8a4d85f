// "00 MainMenu": what the Unity scene holds - the SceneMenuController with its event relay and
// camera - and the UISceneMenuController prefab it instantiates: the five main tabs, the canvases,
// the top bar, the extra panels by index and the prefabs the screens instantiate. The table below
// says what reflection can't know; Parts and Wiring.Fill set the rest.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

public static class MenuScene
{
    public const string Name = "00 MainMenu";

    // listExtraUIInstace by index (the literal numbers and IndexExtraUIObject, ExtraPanelID,
    // ExtraScreenNameType values the code opens them by): the panel's name, then its components.
    static readonly object[][] ExtraPanels =
    {
        new object[] { "Garage", typeof(GarageController), typeof(GarageView) },
        new object[] { "Jobs", typeof(JobController), typeof(JobView) },
        new object[] { "Result", typeof(GameOverController) },
        new object[] { "OpenChest", typeof(OpenChestController), typeof(OpenChestView) },
        new object[] { "Map", typeof(MapController), typeof(MapViewer) },
        new object[] { "Setting", typeof(SettingController), typeof(SettingView) },
        new object[] { "Avatar", typeof(AvatarChooseController), typeof(AvatarChooseView) },
        new object[] { "LevelUp", typeof(LevelUpController), typeof(LevelUpView) },
        new object[] { "Quit", typeof(QuitController), typeof(QuitView) },
        new object[] { "TutBanner", typeof(Tut_Banner) },
        new object[] { "TutFirstTime", typeof(Tut_FirstTimeController) },
        new object[] { "TutMission", typeof(TutMissionController), typeof(TutMissionView) },
        new object[] { "TutSecond", typeof(Tut_SecondController) },
        new object[] { "TutSecondPartTwo", typeof(Tut_SecondPartTwoController) },
        new object[] { "TutThird", typeof(Tut_ThirdController) },
        new object[] { "DailyVideo", typeof(WatchVideoDailyController), typeof(WatchVideoDailyView) },
        new object[] { "DailyCheckIn", typeof(DailyCheckInController) },
        new object[] { "RateGame", typeof(RateGameView) },
        new object[] { "PiggyDetail", typeof(PiggyDetailController), typeof(PiggyDetailView) },
        new object[] { "PiggyUpgrade", typeof(PiggyUpgradeController), typeof(PiggyUpgradeView) },
        new object[] { "PiggyUpgradeDone", typeof(PiggyUpgradeDoneController), typeof(PiggyUpgradeDoneView) },
        new object[] { "UnlockNewCar", typeof(UnlockNewCarController), typeof(UnlockNewCarView) },
        new object[] { "ResultOpenChest", typeof(ResultOpenChestController), typeof(ResultOpenChestView) },
        new object[] { "UnlockFever", typeof(UnlockFeverController), typeof(UnlockFeverView) },
        new object[] { "PopUpBuyCar", typeof(PopUpBuyCarController), typeof(PopUpBuyCarView) },
        new object[] { "PopUp3Drone", typeof(PopUpBuyCarController), typeof(PopUpBuyCarView) },
        new object[] { "VideoOffer1", typeof(UI_VideoRewardOffer1Controller), typeof(RewardAds.UI_VideoRewardView) },
        new object[] { "VideoOffer2", typeof(UI_VideoRewardOffer2Controller), typeof(RewardAds.UI_VideoRewardView) },
        new object[] { "VideoOffer3", typeof(UI_VideoRewardOffer3Controller), typeof(RewardAds.UI_VideoRewardView) },
        new object[] { "VideoOffer4", typeof(UI_VideoRewardOffer4Controller), typeof(RewardAds.UI_VideoRewardView) },
        new object[] { "SpecialOffer", typeof(SpecialOffUnlimitController), typeof(SpecialOfferUnlimitView) },
    };

    // The first-time tutorials' lines (their inspector lists), by panel index.
    static readonly Dictionary<int, string[]> TutorialTalks = new Dictionary<int, string[]>
    {
        { 10, new[] { "Welcome, rookie! Rivals rule these roads.", "Tap Play and show them what your car can do!" } },
        { 12, new[] { "What a first run!", "Your car needs more guns. Let's go to the garage." } },
        { 13, new[] { "Side guns ready!", "Now open the map and take on the first boss." } },
        { 14, new[] { "You made it through the boss road!", "Drones fight beside you. Go to the crew.", "Open a drone box with your gears." } },
    };

    /// <summary>
    /// Every prefab made through Prefab during MenuUI is recorded here. Prefabs are separate roots,
    /// so Parts and Wiring.Fill over the UI root never reach them, and MenuUI runs both over each
    /// one afterwards.
    /// </summary>
    static readonly List<GameObject> prefabs = new List<GameObject>();

    /// <summary>
    /// The SceneMenu root holds the event relay and an orthographic camera as children, with
    /// SceneMenuController on the root itself. The UI prefab is built and assigned first, then
    /// Parts creates the missing parts and Wiring.Fill completes the rest.
    /// </summary>
    public static void Build()
    {
        GameObject root = new GameObject("SceneMenu");
        Node(root, "EventMainMenuManager").AddComponent<EventMainMenuManager>();
        Node(root, "Main Camera").AddComponent<Camera>().orthographic = true;
        SceneMenuController scene = root.AddComponent<SceneMenuController>();
        // MenuUI builds the entire UISceneMenu prefab, including every extra panel and element
        // prefab, before the scene controller gets it.
        Wiring.Set(scene, "sceneUIControllerPrefab", MenuUI());
        Parts(root);
        Wiring.Fill(root);
    }

    static UISceneMenuController MenuUI()
    {
        // Clearing first means a second build revisits only the prefabs it makes itself.
        prefabs.Clear();
        GameObject root = Prefab("UISceneMenu");
        Canvas rootCanvas = root.AddComponent<Canvas>();
        Canvas main = Node(root, "Main").AddComponent<Canvas>();
        GameObject lower = Node(root, "Lower");
        GameObject upper = Node(root, "Upper");
        GameObject extra = Node(root, "Extra");
        GameObject panels = Node(extra, "Panels");
        // The tabs scroll view gets a Content child. Commands.OnScreen treats the children of a
        // snap's content as pages and hides all but CurrentPage, so `show` prints one tab at a
        // time.
        ScrollRect scroll = Node(main.gameObject, "Tabs").AddComponent<ScrollRect>();
        scroll.content = Node(scroll.gameObject, "Content").GetComponent<RectTransform>();
        HorizontalScrollSnap snap = scroll.gameObject.AddComponent<HorizontalScrollSnap>();
        // The snap starts on the page whose sibling index equals ScreenID.LOBBY_DETAIL's value.
        // The tabs are created in page order below, so index 2 is the lobby.
        snap.StartingScreen = (int)ScreenID.LOBBY_DETAIL;
        // The order is Lab 0, Crew 1, Lobby 2, Ranking 3, Shop 4. Tabs looks the views up by these
        // same indices.
        AbsMainMenuController[] tabs =
        {
            Node(scroll.content.gameObject, "Lab").AddComponent<LabController>(),
            Node(scroll.content.gameObject, "Crew").AddComponent<CrewController>(),
            Node(scroll.content.gameObject, "Lobby").AddComponent<LobbyScreenUIController>(),
            Node(scroll.content.gameObject, "Ranking").AddComponent<RankingController>(),
            Node(scroll.content.gameObject, "Shop").AddComponent<GemShopController>(),
        };
        // The controller is added after the tabs exist, so the array assigned next holds live
        // components.
        UISceneMenuController ui = root.AddComponent<UISceneMenuController>();

        // What reflection can't know: the tabs and their views, the canvases, the top bar, the panels.
        ui.listMainScreenController = tabs;
        Wiring.Set(ui, "rootCanvas", rootCanvas);
        Wiring.Set(ui, "mainPanelCanvas", main);
        // The main canvas fills both fields; the code sees one canvas under two names.
        Wiring.Set(ui, "mainMenuCanvas", main);
        Wiring.Set(ui, "lowerCanvas", lower.AddComponent<Canvas>());
        // Lower and Upper each get a Canvas and a CanvasGroup. Commands.Reached stops a tap at a
        // group that doesn't block raycasts, and OnScreen hides a group whose alpha is 0.
        Wiring.Set(ui, "lowestCanvasGroup", lower.AddComponent<CanvasGroup>());
        Wiring.Set(ui, "upperCanvas", upper.AddComponent<Canvas>());
        Wiring.Set(ui, "upperCanvasGroup", upper.AddComponent<CanvasGroup>());
        Wiring.Set(ui, "extraCanvas", extra.AddComponent<Canvas>());
        // Panels is a child of the Extra canvas and serves as the parent transform for the extra
        // panels.
        Wiring.Set(ui, "extraParentPanel", panels.transform);
        Wiring.Set(ui, "mainScrollRec", scroll);
        TabViewController tabView = Node(lower, "TabView").AddComponent<TabViewController>();
        Tabs(tabs, tabView);
        // The tab button is a prefab, with its clicker on a canvas of its own and its badge image
        // inside the canvasNotify group.
        TabViewButtonElement tab = Prefab<TabViewButtonElement>("Tab");
        Wiring.Set(tabView, "btnElement", tab);
        Place(tab, tab.gameObject, "btnClicker")[0].AddComponent<Canvas>();
        // The inner Place sets canvasNotify on the tab and returns its node, and imgNumberNoti is
        // created under that node.
        Place(tab, Place(tab, tab.gameObject, "canvasNotify")[0], "imgNumberNoti");
        Wiring.Set(tabView, "horizontalScroll", snap);
        // Sprites loads blank 4x4 sprites named Tab0 to Tab4 and TabSelected0 to TabSelected4, one
        // per tab.
        Wiring.Set(tabView, "listSpriteMenu", Sprites("Tab", 5));
        Wiring.Set(tabView, "listSpriteMenuSelected", Sprites("TabSelected", 5));
        // Each top-bar entry is a node named after its value, such as "FUEL". Only the fuel entry
        // shows a maximum, read from MAX_FUEL.
        Wiring.Set(ui, "listUIShow", new SimpleDataUIShow[]
        {
            Show<SimpleDataUIShowNormal>(upper, USER_DATA_SIMPLE.COIN),
            Show<SimpleDataUIShowNormal>(upper, USER_DATA_SIMPLE.DIAMOND),
            Show<SimpleDataUIShowNormal>(upper, USER_DATA_SIMPLE.GOLD_CASH),
            Show<SimpleDataUIShowWithMax>(upper, USER_DATA_SIMPLE.FUEL, USER_DATA_SIMPLE.MAX_FUEL),
            Show<SimpleDataUIShowNormal>(upper, USER_DATA_SIMPLE.PLAYER_LEVEL),
            Show<SimpleShowExpProgress>(upper, USER_DATA_SIMPLE.EXP),
            Show<SimpleDataShowString>(upper, USER_DATA_SIMPLE.NAME),
        });
        Wiring.Set(ui, "listButtonGoToShop", new[] { Node(upper, "GoToShop").AddComponent<GoToShopButton>() });
        Wiring.Set(ui, "mainTutorialPrefab", Prefab<MainMenuTutorialManager>("MainMenuTutorial"));
        // Panels are built in ExtraPanels order, so element i is the panel for table row i.
        // Panels, TutorialTalks and indexUI all rely on this order.
        AbsController[] extraPanels = new AbsController[ExtraPanels.Length];
        for (int i = 0; i < extraPanels.Length; i++)
            extraPanels[i] = Panel(ExtraPanels[i]);
        Wiring.Set(ui, "listExtraUIInstace", extraPanels);
        Panels(extraPanels);
        SpecialOfferManager offers = Node(root, "SpecialOfferManager").AddComponent<SpecialOfferManager>();
        // Index 30 is the SpecialOffer row, and the cast depends on that row's controller.
        Wiring.Set(offers, "listSpecialOffer", new AbsSpecialOfferController[] { (AbsSpecialOfferController)extraPanels[30] });

        // Parts and Fill run on the UI root first and then on each recorded prefab. Parts and
        // Prefab don't call each other, so the recorded list stays the same while it is walked.
        Parts(root);
        Wiring.Fill(root);
        foreach (GameObject prefab in prefabs)
        {
            Parts(prefab);
            Wiring.Fill(prefab);
        }
        return ui;
    }

    // The main tabs' views and the prefabs their lists instantiate.
    static void Tabs(AbsMainMenuController[] tabs, TabViewController tabView)
    {
        // The views go on the tab objects made in MenuUI, in the same index order.
        LabView lab = tabs[0].gameObject.AddComponent<LabView>();
        Wiring.Set(lab, "labElement", Prefab<LabUpgradeElement>("LabElement"));
        CrewView crew = tabs[1].gameObject.AddComponent<CrewView>();
        CrewUpgradeElement crewElement = Prefab<CrewUpgradeElement>("CrewElement");
        Wiring.Set(crew, "crewUpgradeElement", crewElement);
        // Many names the rank images Rank0, Rank1 and Rank2 under the crew element prefab.
        Wiring.Set(crewElement, "listImageLevels", Many<Image>(crewElement.gameObject, "Rank", 3));
        LobbyScreenView lobby = tabs[2].gameObject.AddComponent<LobbyScreenView>();
        // The empty clip is added under the name GateOpen, so a lookup of that clip name on
        // aimStart finds one.
        Animation gate = Node(lobby.gameObject, "aimStart").AddComponent<Animation>();
        gate.AddClip(new AnimationClip(), "GateOpen");
        Wiring.Set(lobby, "aimStart", gate);
        // The buttons the tutorials raise above their panels with a canvas of their own.
        foreach (GameObject raised in Place(lobby, lobby.gameObject, "btnPlay", "btnGoToUpgrade", "btnGoToMap", "btnGoToMission"))
            raised.AddComponent<Canvas>();
        // Like the lobby buttons above, the crew's box and open button get a canvas of their own.
        Place(crew, crew.gameObject, "objBoxAndOpenButton")[0].AddComponent<Canvas>();
        // The badges: a number image inside the group that hides it at 0.
        Place(lobby, Place(lobby, lobby.gameObject, "canvasNotify")[0], "imgNumberNotify");
        // The mission badge uses the same pattern as the garage badge: a group node on the lobby
        // with the number image inside it.
        Place(lobby, Place(lobby, lobby.gameObject, "canvasMissionNotify")[0], "imgNumberMissionNotify");
        // The badges: each notifier's inspector list names the values it counts from, and COIN, under which
        // a coin change is announced, so that the badges counting the coins (GOLD_COIN) follow it.
        Notify<GarageNotify>(lobby, "garageNotify", USER_DATA_SIMPLE.GOLD_COIN, USER_DATA_SIMPLE.COIN, USER_DATA_SIMPLE.DIAMOND);
        // Beyond its three job indices, the mission notifier also reads
        // CURRENT_MISSION_LEVEL_AMOUNT_COLLECTED through typeMissionShow.
        Notify<JobNotify>(lobby, "missionNotify", USER_DATA_SIMPLE.INDEX_JOB_ONE, USER_DATA_SIMPLE.INDEX_JOB_TWO, USER_DATA_SIMPLE.INDEX_JOB_THREE).typeMissionShow = USER_DATA_SIMPLE.CURRENT_MISSION_LEVEL_AMOUNT_COLLECTED;
        // The crew and lab badges belong to the tab bar, so their notifiers are placed on the
        // TabViewController and not on the lobby.
        Notify<CrewNotify>(tabView, "crewNotify", USER_DATA_SIMPLE.GOLD_CASH, USER_DATA_SIMPLE.GOLD_COIN, USER_DATA_SIMPLE.COIN);
        Notify<LabNotify>(tabView, "labNotify", USER_DATA_SIMPLE.GOLD_COIN, USER_DATA_SIMPLE.COIN);
        // The piggy button's badge (shown when the bank is full) and its lock text.
        PiggyNotifyMainMenu piggy = Place(lobby, lobby.gameObject, "btnPiggy")[0].AddComponent<PiggyNotifyMainMenu>();
        // Both fields go on the piggy notifier. Only the first, the full-bank badge, starts
        // hidden.
        Place(piggy, piggy.gameObject, "notifyFullPercent", "txtUnlock")[0].SetActive(false);
        // The slider sits under the lobby tab. Each slide is also a lobby field, and each button
        // is a field on the lobby as well, placed inside its slide.
        UILobbySlider slider = Node(tabs[2].gameObject, "Slider").AddComponent<UILobbySlider>();
        UILobbyElement[] slides =
        {
            Slide(slider, lobby, "elementPopUpNewCar", "btnOpenPopUpNewCar"),
            Slide(slider, lobby, "elementPopUpSpecialEnergy", "btnOpenSpecialOffer"),
            Slide(slider, lobby, "elementPopUpNewDrone", "btnNewDrone"),
            Slide(slider, lobby, "elementPopUpNew3Drone", "btn3Drone"),
        };
        Wiring.Set(slider, "listElement", slides);
        // The countdown text sits inside the special-energy slide, index 1, but the field belongs
        // to the lobby.
        Place(lobby, slides[1].gameObject, "txtSpecialCountDown");
        Node(tabs[2].gameObject, "MusicPlayer").AddComponent<UIMusicController>();
        RankingView ranking = tabs[3].gameObject.AddComponent<RankingView>();
        RankingElement rival = Prefab<RankingElement>("RankingElement");
        Wiring.Set(ranking, "rankingElement", rival);
        // The player's element is one among the rivals' (its place is its rank); an element's and the cursor's RectTransform is their own.
        RankingElement player = Place(ranking, Place(ranking, ranking.gameObject, "transfParentRanking")[0], "PlayerRankingElement")[0].GetComponent<RankingElement>();
        // The element prefab and the player's element each point at their own RectTransform, which
        // Node and Prefab always add.
        Wiring.Set(rival, "rectransf", rival.GetComponent<RectTransform>());
        Wiring.Set(player, "rectransf", player.GetComponent<RectTransform>());
        // The cursor is a lobby-independent node of the ranking view, referenced only through its
        // RectTransform.
        Wiring.Set(ranking, "rankingCusorTransf", Place(ranking, ranking.gameObject, "rankingCusor")[0].GetComponent<RectTransform>());
        // Five boss-info fields are created under the objBossPanelInfor node of the ranking view.
        Place(ranking, Place(ranking, ranking.gameObject, "objBossPanelInfor")[0], "imgAvatarBoss", "txtBossName", "txtBossRepPoint", "txtGemAmount", "txtCoinAmount");
        GemShopView shop = tabs[4].gameObject.AddComponent<GemShopView>();
        // Localized gives each named text field a Text with a UILocalize beside it.
        ShopElementBigPack bigPack = Localized(Prefab<ShopElementBigPack>("BigPack"), "txtTittlePack", "txtDescription");
        Wiring.Set(shop, "shopBigPackElement", bigPack);
        // The limit-amount text sits inside its own objLimitAmount group on the big pack.
        Place(bigPack, Place(bigPack, bigPack.gameObject, "objLimitAmount")[0], "txtLimitAmount");
        Wiring.Set(shop, "shopSmallPackElement", Prefab<ShopElementMiniPack>("MiniPack"));
        Wiring.Set(shop, "shopSpeacialPackElement", Localized(Prefab<ShopElementSpecialPack>("SpecialPack"), "txtTittlePack", "txtDescription"));
        Wiring.Set(shop, "shopMiddlePackElement", Prefab<ShopElementMiddlePack>("MiddlePack"));
        // The freezer pack's tile keeps its own texts (the Freezer drone, three ranks), localized by key.
        FreezerPackController freezer = Localized(Prefab<FreezerPackController>("FreezerPack"), "txtTittlePack", "txtAmount", "txtDescription");
        Wiring.Set(shop, "prefabFreezePackController", freezer);
        // Keys are matched to the UILocalize components by position. GetComponentsInChildren walks
        // children in creation order, so the title gets keys[0], the amount keys[1] and the
        // description keys[2].
        string[] keys = { "shop_freezer_pack", "shop_freezer_pack_amount", "1455" };
        UILocalize[] texts = freezer.GetComponentsInChildren<UILocalize>(true);
        for (int i = 0; i < keys.Length; i++)
            texts[i].key = keys[i];
    }

    // The extra panels' prefab fields, lists and data.
    static void Panels(AbsController[] panels)
    {
        // Panel 0 is Garage, following the ExtraPanels order.
        GarageView garage = panels[0].GetComponent<GarageView>();
        GarageCarDemo car = Prefab<GarageCarDemo>("GarageCar");
        Wiring.Set(garage, "garageDemo", car);
        // The car gets four gun sets, GunSet0 to GunSet3. Each has five numbered main, left and
        // right gun nodes, for example MainGun0 to MainGun4.
        Wiring.Set(car, "listGunSet", Many<CarSlotGunSet>(car.gameObject, "GunSet", 4));
        foreach (CarSlotGunSet gunSet in car.GetComponentsInChildren<CarSlotGunSet>(true))
        {
            Wiring.Set(gunSet, "objMainGun", Objects(gunSet.gameObject, "MainGun", 5));
            Wiring.Set(gunSet, "objLeftSideGun", Objects(gunSet.gameObject, "LeftSideGun", 5));
            Wiring.Set(gunSet, "objRightSideGun", Objects(gunSet.gameObject, "RightSideGun", 5));
        }
        Wiring.Set(garage, "gunSetUpgradeElement", Prefab<GunSetUpgradeElement>("GunSetElement"));
        // The gun demo: the run's pool data, a demo car with the guns (RunScene), its camera and background.
        ShowGunDemo demo = Place(garage, garage.gameObject, "showGunDemo")[0].GetComponent<ShowGunDemo>();
        // The demo starts inactive, so its objects are built only when the garage turns it on.
        demo.gameObject.SetActive(false);
        demo.dataResource = Assets.Load<DataResourceInGame>("DataResourceInGame");
        // The ship prefab comes from another builder's registration. The dictionary indexer throws
        // if Ship_Demo isn't registered by the time this runs.
        Wiring.Set(demo, "goPrefabShip", Assets.Prefabs["Ship_Demo"].GetComponent<AbsVehicleDemoController>());
        Wiring.Set(demo, "goPrefabCamShip", Prefab<Camera>("CamShip").gameObject);
        // The background demo is a mesh-renderer prefab carrying BackgroundShipDemo.
        GameObject bgDemo = Prefab<MeshRenderer>("BgDemo").gameObject;
        bgDemo.AddComponent<BackgroundShipDemo>();
        Wiring.Set(demo, "goPrefabBgDemo", bgDemo);
        Wiring.Set(garage, "skinSetUpgradeElement", Prefab<SkinChooseElement>("SkinElement"));
        // The locked panel holds the unlock button, its price text and a notify group.
        Place(garage, Place(garage, garage.gameObject, "lockedPanel")[0], "btnUnlock", "txtUnlockPrice", "canvasNotify");
        // Of the two upgrade subpanels, Customize starts hidden and Upgrade stays visible. This
        // matches the Upgrade toggle being switched on below.
        GameObject[] customize = Place(garage, Place(garage, garage.gameObject, "upgradePanel")[0], "objPanelUpgrade", "objPanelCustomize");
        customize[1].SetActive(false);
        GameObject upgrades = Place(garage, customize[0], "upgradeParent")[0];
        Place(garage, customize[1], "transfParentGunSet", "transfParentSkinSet");
        Place(garage, Place(garage, garage.gameObject, "canvasTogglePanel")[0], "tglUpgrade", "tglCustomize")[0].GetComponent<Toggle>().isOn = true;
        // One element is created per UpgradeType name. Enum.GetNames lists names by value, so
        // listElement[(int)type] finds the right element only while the values run 0, 1, 2 and so
        // on.
        foreach (string upgrade in Enum.GetNames(typeof(UpgradeType)))
            garage.listElement.Add(Node(upgrades, upgrade).AddComponent<GarageUpgradeElement>());
        // The side-gun upgrade button gets its own canvas, like the other buttons the tutorials
        // raise.
        Place(garage.listElement[(int)UpgradeType.SIDE_GUN], garage.listElement[(int)UpgradeType.SIDE_GUN].gameObject, "btnUpgrade")[0].AddComponent<Canvas>();
        // Talks go to panels 10, 12, 13 and 14: TutFirstTime, TutSecond, TutSecondPartTwo and
        // TutThird.
        foreach (KeyValuePair<int, string[]> talks in TutorialTalks)
            Wiring.Set(panels[talks.Key], "listTalk", talks.Value);
        // Indices 9 to 14 cover the banner and tutorial rows of the table.
        for (int i = 9; i <= 14; i++)
            panels[i].isHideUnderPanel = false; // the tutorials point at the lobby's buttons under them
        // The banner's hide clip ends by calling DestroyGameObject (a clip event: the engine's Animation has none, so its close button calls it).
        Tut_Banner banner = (Tut_Banner)panels[9];
        // The empty Banner_Hide clip gives the banner's animation a clip under the name its hide
        // step plays.
        Place(banner, banner.gameObject, "anim")[0].GetComponent<Animation>().AddClip(new AnimationClip(), "Banner_Hide");
        // The close button invokes DestroyGameObject directly as a persistent listener, which
        // stands in for the clip's end event.
        Place(banner, banner.gameObject, "btnClose")[0].GetComponent<Button>().onClick.AddPersistentListener(banner, "DestroyGameObject");
        // The drone box's opening stage and its result, which "next" shows.
        OpenChestView chest = panels[3].GetComponent<OpenChestView>();
        // The first stage is the opening stage and the second is the result. Each stage gets the
        // drone texts and images that belong to it.
        GameObject[] stages = Place(chest, chest.gameObject, "objectOpenning", "objectAfterOpenning");
        Place(chest, stages[0], "txtNameDronerUnlock");
        Place(chest, stages[1], "txtNameDronerAfterUnlock", "imgOpennedDronerAfterUnlock", "imgDroneRank");
        // The drone chest's Spine data: its open_chest animation raises the "open" event.
        Place(chest, chest.gameObject, "openChestGraphic")[0].GetComponent<Spine.Unity.SkeletonGraphic>().skeletonDataAsset = Assets.Load<Spine.Unity.SkeletonDataAsset>("OpenChest");
        // Panel 1 is Jobs. The mission view is also built inside it, with its controller on the
        // same object.
        JobView jobs = panels[1].GetComponent<JobView>();
        JobElement job = Prefab<JobElement>("JobElement");
        Wiring.Set(jobs, "jobElement", job);
        // Each Prefab call makes a new root, so the job element and the mission view get separate
        // Reward prefabs.
        Wiring.Set(job, "rewardUIShow", Prefab<RewardShower>("Reward"));
        Place(job, Place(job, job.gameObject, "waitingPanel")[0], "txtWaitContent");
        MissionView mission = Node(panels[1].gameObject, "Mission").AddComponent<MissionView>();
        mission.gameObject.AddComponent<MissionController>();
        Wiring.Set(mission, "rewardUIShow", Prefab<RewardShower>("Reward"));
        // All five nodes are both their own fields and members of the state-dependent list.
        Wiring.Set(mission, "listGameObjectDependOnAvailableState", Place(mission, mission.gameObject, "btnClaim", "rewardPanel", "txtAmountCollection", "txtTittleEventProcesss", "txtCounterTimeRemain"));
        TutMissionView npc = panels[11].GetComponent<TutMissionView>();
        // One NPC node is created per NPCShowMission value, and each holds a txtChat Text. The two
        // arrays line up by index.
        GameObject[] npcs = Objects(npc.gameObject, "NPC", Enum.GetValues(typeof(NPCShowMission)).Length);
        Wiring.Set(npc, "objChatAndNPC", npcs);
        Wiring.Set(npc, "txtChatBoxs", Array.ConvertAll(npcs, o => Node(o, "txtChat").AddComponent<Text>()));
        // The map element gets an Animation, two empty clips and one SkeletonGraphic per TypeZone
        // value, named Zone0 upward.
        MapElement map = Prefab<MapElement>("MapElement");
        Wiring.Set(panels[4].GetComponent<MapViewer>(), "mapElement", map);
        map.gameObject.AddComponent<Animation>();
        Wiring.Set(map, "animationClipStageComplete", new AnimationClip());
        Wiring.Set(map, "animationClipUnlockNewStages", new AnimationClip());
        Wiring.Set(map, "skeletonMap", Many<Spine.Unity.SkeletonGraphic>(map.gameObject, "Zone", Enum.GetValues(typeof(TypeZone)).Length));
        SettingView setting = panels[5].GetComponent<SettingView>();
        Wiring.Set(setting, "languageElement", Prefab<LanguageElement>("LanguageElement"));
        Wiring.Set(setting, "listLanguages", new List<Language> { Language.English, Language.Vietnamese });
        // The language list panel starts hidden, with its element parent inside it.
        GameObject languages = Place(setting, setting.gameObject, "pnLanguages")[0];
        Place(setting, languages, "transElementParent");
        languages.SetActive(false);
        AvatarChooseView avatars = panels[6].GetComponent<AvatarChooseView>();
        AvatarPanelAuto row = Prefab<AvatarPanelAuto>("AvatarRow");
        Wiring.Set(avatars, "recAvatarTrans", row);
        AvatarButtonChoose avatar = Prefab<AvatarButtonChoose>("AvatarButton");
        Wiring.Set(avatars, "avatarElement", avatar);
        Wiring.Set(avatar, "canvasGroup", avatar.gameObject.AddComponent<CanvasGroup>());
        Wiring.Set(row, "horizonLayout", row.gameObject.AddComponent<HorizontalLayoutGroup>());
        Wiring.Set(row, "transfAvatar", Prefab("AvatarSlot").GetComponent<RectTransform>());
        // The avatar panel's BackObj closes through the view's back button.
        panels[6].GetComponent<BackObj>().closeBtn = Place(avatars, avatars.gameObject, "btnBackBtn")[0].GetComponent<Button>();
        LevelUpView levelUp = panels[7].GetComponent<LevelUpView>();
        // LevelUp gets eleven numbered texts, Level0 to Level10, and ten rewards, Reward0 to
        // Reward9.
        Wiring.Set(levelUp, "listTextNumber", Many<Text>(levelUp.gameObject, "Level", 11));
        Wiring.Set(levelUp, "listElements", Many<RewardElement>(levelUp.gameObject, "Reward", 10));
        Wiring.Set(panels[15].GetComponent<WatchVideoDailyView>(), "rewardElement", Prefab<RewardAds.RewardElement>("RewardElement"));
        RateGameView rate = (RateGameView)panels[17];
        // Star i calls OnClickStar(i), so the five stars pass 0 to 4. Each star holds its own
        // starActive image at the same index.
        Button[] stars = Many<Button>(rate.gameObject, "btnStar", 5);
        rate.starsActive = new Image[stars.Length];
        for (int i = 0; i < stars.Length; i++)
        {
            rate.starsActive[i] = Node(stars[i].gameObject, "starActive").AddComponent<Image>();
            stars[i].onClick.AddPersistentListener(rate, "OnClickStar", i);
        }
        Node(rate.gameObject, "btnRate").AddComponent<Button>().onClick.AddPersistentListener(rate, "OnClickRate");
        Node(rate.gameObject, "btnNoThank").AddComponent<Button>().onClick.AddPersistentListener(rate, "OnClickNoThank");
        // One array of skins, pig_lv1 to pig_lv3, is shared by the detail, upgrade and
        // upgrade-done views.
        NameSkinPiggy[] pigs = new NameSkinPiggy[3];
        for (int i = 0; i < pigs.Length; i++)
            pigs[i] = new NameSkinPiggy { skinName = "pig_lv" + (i + 1) };
        PiggyDetailView piggy = panels[18].GetComponent<PiggyDetailView>();
        piggy.skinsPig = pigs;
        // The piggy detail gets three effect nodes, fxPig_Lv0 to fxPig_Lv2, one per skin.
        piggy.fxPig_Lv = Objects(piggy.gameObject, "fxPig_Lv", pigs.Length);
        // The lock state shows one node and the unlocked state shows two.
        piggy.PanelLock = Place(piggy, piggy.gameObject, "levelUnlock_Txt");
        piggy.PanelUnlocked = Place(piggy, piggy.gameObject, "timeCoolDown_Txt", "valueReward_Txt");
        Place(piggy, piggy.gameObject, "btnUpgrade")[0].AddComponent<Image>();
        panels[19].GetComponent<PiggyUpgradeView>().skinsPig = pigs;
        panels[20].GetComponent<PiggyUpgradeDoneView>().skinsPig = pigs;
        ((PopUpBuyCarController)panels[24]).indexPackageNonConsumeCar = Array.IndexOf(StringHelper.listPackageIdNonConsumable, "car11");
        ((PopUpBuyCarController)panels[25]).indexPackageNonConsumeCar = Array.IndexOf(StringHelper.listPackageIdNonConsumable, "crewpack01");
        // Panels 26 to 29 are VideoOffer1 to VideoOffer4. The adType sum gives offer1 to offer1+3,
        // which relies on those AdsType values being consecutive.
        for (int i = 0; i < 4; i++)
        {
            ((UI_VideoRewardController)panels[26 + i]).adType = AdsType.offer1 + i;
            // Each offer's watch button gets an Image.
            Place(panels[26 + i], panels[26 + i].gameObject, "btn_WatchAds")[0].AddComponent<Image>();
        }
        ((UI_VideoRewardOffer2Controller)panels[27]).GEM_REWARD_FOLLOW_NUMBER_CLICK = new[] { 5, 10, 15 };
        // The piggy page lives inside the Result panel, index 2, and uses its own skin names,
        // pig_1 to pig_3.
        PiggyEndGameAnalyticView piggyPage = Node(panels[2].gameObject, "piggyPage").AddComponent<PiggyEndGameAnalyticView>();
        piggyPage.gameObject.AddComponent<PiggyEndGameAnalyticController>();
        piggyPage.skinsPig = Array.ConvertAll(new[] { "pig_1", "pig_2", "pig_3" }, skin => new NameSkinPiggy { skinName = skin });
        SpecialOffUnlimitController special = (SpecialOffUnlimitController)panels[30];
        // The offer's indexUI is 30, its own position in listExtraUIInstace.
        special.indexUI = (IndexExtraUIObject)30;
        // The gem packs are loaded from the SpecialPackUnlimitedFuel asset JSON.
        Wiring.Set(special, "gemPacks", Assets.Load<ShopDataSpecialPack>("SpecialPackUnlimitedFuel"));
        special.GetComponent<BackObj>().closeBtn = Place(special.GetComponent<SpecialOfferUnlimitView>(), special.gameObject, "btnBack")[0].GetComponent<Button>();
    }

    // An extra panel's prefab: a popup root with its own canvas, its components, and a BackObj
    // (the back key and the close button) on every panel but the tutorials.
    static AbsController Panel(object[] row)
    {
        // Each panel is a prefab root with its own Canvas. Its components are added in table
        // order, skipping any already present.
        GameObject panel = Prefab((string)row[0]);
        panel.AddComponent<Canvas>();
        for (int i = 1; i < row.Length; i++)
            if (panel.GetComponent((Type)row[i]) == null) // a RequireComponent may have added it
                panel.AddComponent((Type)row[i]);
        // Panels carrying AbsTutorial or TutMissionController get no BackObj; every other row
        // does.
        if (!(panel.GetComponent<AbsTutorial>() != null || panel.GetComponent<TutMissionController>() != null))
            panel.AddComponent<BackObj>();
        // The AbsController found on the panel is what fills the panel's slot in the list.
        return panel.GetComponent<AbsController>();
    }

    // A badge's notifier in the owner's field, with the values its inspector list counts from.
    static T Notify<T>(Component owner, string field, params USER_DATA_SIMPLE[] typeShows) where T : BaseNotify
    {
        // Place adds the field's component to a new child of the owner, and GetComponent<T> reads
        // it back.
        T notify = Place(owner, owner.gameObject, field)[0].GetComponent<T>();
        Wiring.Set(notify, "typeShows", typeShows);
        return notify;
    }

    static UILobbyElement Slide(UILobbySlider slider, LobbyScreenView lobby, string element, string button)
    {
        // The slide and its button are both lobby fields. The button is created inside the slide
        // node.
        UILobbyElement slide = Node(slider.gameObject, element).AddComponent<UILobbyElement>();
        Wiring.Set(lobby, element, slide);
        Wiring.Set(lobby, button, Node(slide.gameObject, button).AddComponent<Button>());
        return slide;
    }

    // The owner's fields of these names on new children of a node of the layout (the node the
    // first field names, when the field is the node itself).
    static GameObject[] Place(Component owner, GameObject parent, params string[] fields)
    {
        // Each name creates a node under parent and becomes the owner's field of that name.
        GameObject[] nodes = new GameObject[fields.Length];
        for (int i = 0; i < fields.Length; i++)
        {
            nodes[i] = Node(parent, fields[i]);
            Type type = null;
            // The field is searched class by class with DeclaredOnly, so a private field declared
            // on a base class is still found.
            for (Type t = owner.GetType(); type == null && t != null; t = t.BaseType)
                type = t.GetField(fields[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)?.FieldType;
            // A GameObject field takes the node itself, a Transform or RectTransform field takes
            // the RectTransform Node added, and any other type gets a new component of the field's
            // type.
            if (type == typeof(GameObject))
                Wiring.Set(owner, fields[i], nodes[i]);
            else if (type == typeof(Transform) || type == typeof(RectTransform))
                Wiring.Set(owner, fields[i], nodes[i].GetComponent(type));
            else
                Wiring.Set(owner, fields[i], nodes[i].AddComponent(type));
        }
        return nodes;
    }

    // Texts the code relocalizes through their UILocalize.
    static T Localized<T>(T owner, params string[] texts) where T : Component
    {
        // Each name gets a Text, assigned to the owner's field of that name, plus a UILocalize on
        // the same node.
        foreach (string text in texts)
        {
            GameObject node = Node(owner.gameObject, text);
            Wiring.Set(owner, text, node.AddComponent<Text>());
            node.AddComponent<UILocalize>();
        }
        return owner;
    }

    /// <summary>
    /// max is read only for SimpleDataUIShowWithMax, so COIN is just a placeholder for the other
    /// kinds.
    /// </summary>
    static T Show<T>(GameObject parent, USER_DATA_SIMPLE type, USER_DATA_SIMPLE max = USER_DATA_SIMPLE.COIN) where T : SimpleDataUIShow
    {
        GameObject node = Node(parent, type.ToString());
        // The exp bar is a Filled image. Commands.ShowTree prints such an image as a percentage,
        // for example fillAmount 0.25 prints "25%".
        if (typeof(T) == typeof(SimpleShowExpProgress))
            node.AddComponent<Image>().type = Image.Type.Filled;
        else
            node.AddComponent<Text>();
        T show = node.AddComponent<T>();
        Wiring.Set(show, "typeShow", type);
        if (show is SimpleDataUIShowWithMax)
            Wiring.Set(show, "typeMax", max);
        return show;
    }

    // Own-component fields the scene fills with a part of its own: each still-empty field whose
    // type has no instance under the root gets a child named after the field holding a new one.
    static void Parts(GameObject root)
    {
        // Only components and field types from the game's assembly take part; engine and library
        // fields are left alone.
        Assembly game = typeof(DataController).Assembly;
        // Passes repeat until one adds nothing, because a newly added part can have empty part
        // fields of its own.
        for (bool added = true; added;)
        {
            added = false;
            foreach (MonoBehaviour owner in root.GetComponentsInChildren<MonoBehaviour>(true))
            {
                if (owner.GetType().Assembly != game)
                    continue;
                List<FieldInfo> missing = new List<FieldInfo>();
                foreach (FieldInfo field in Assets.SerializedFields(owner.GetType()))
                {
                    Type type = field.FieldType;
                    // Has is checked before any part of this owner is added. If an owner has two
                    // empty fields of a type absent under the root, both get a new child in the
                    // same pass.
                    if (type.Assembly == game && typeof(MonoBehaviour).IsAssignableFrom(type) && !type.IsAbstract
                        && (UnityEngine.Object)field.GetValue(owner) == null && !Has(root, type))
                        missing.Add(field);
                }
                foreach (FieldInfo field in missing)
                {
                    // The new child is named after the field and added under the owner's own
                    // object.
                    field.SetValue(owner, Node(owner.gameObject, field.Name).AddComponent(field.FieldType));
                    added = true;
                }
            }
        }
    }

    /// <summary>
    /// This checks the root itself and inactive descendants as well, and a subclass instance counts
    /// for its base type.
    /// </summary>
    static bool Has(GameObject root, Type type)
    {
        foreach (Component component in root.GetComponentsInChildren<Component>(true))
        {
            if (type.IsInstanceOfType(component))
                return true;
        }
        return false;
    }

    /// <summary>
    /// Each prefab is an unparented root with a RectTransform, recorded for MenuUI's later Parts
    /// and Fill passes.
    /// </summary>
    static GameObject Prefab(string name)
    {
        GameObject prefab = Engine.CreatePrefab(name);
        prefab.AddComponent<RectTransform>();
        prefabs.Add(prefab);
        return prefab;
    }

    static T Prefab<T>(string name) where T : Component
    {
        return Prefab(name).AddComponent<T>();
    }

    /// <summary>
    /// Every node gets a RectTransform and keeps local placement, since worldPositionStays is
    /// false.
    /// </summary>
    static GameObject Node(GameObject parent, string name)
    {
        GameObject node = new GameObject(name);
        node.transform.SetParent(parent.transform, false);
        node.AddComponent<RectTransform>();
        return node;
    }

    /// <summary>
    /// Parts are numbered from 0. For example, Many&lt;Image&gt;(node, "Rank", 3) makes Rank0,
    /// Rank1 and Rank2.
    /// </summary>
    static T[] Many<T>(GameObject parent, string name, int count) where T : Component
    {
        T[] parts = new T[count];
        for (int i = 0; i < count; i++)
            parts[i] = Node(parent, name + i).AddComponent<T>();
        return parts;
    }

    static GameObject[] Objects(GameObject parent, string name, int count)
    {
        GameObject[] objects = new GameObject[count];
        for (int i = 0; i < count; i++)
            objects[i] = Node(parent, name + i);
        return objects;
    }

    /// <summary>
    /// Assets caches by name, so a second call for the same names returns the same sprites.
    /// </summary>
    static Sprite[] Sprites(string name, int count)
    {
        Sprite[] sprites = new Sprite[count];
        for (int i = 0; i < count; i++)
            sprites[i] = Assets.Load<Sprite>(name + i);
        return sprites;
    }
}
