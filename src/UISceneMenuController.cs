/*
 * Drives the main menu: tab screens, HUD anchors used as targets for reward effects, and a stack
 * of extra popup panels drawn above the menu. Init must run first; it wires global and menu
 * events, initialises screens, buttons and sub-managers, then opens the panels due on entering the
 * scene. A panel request opens at once when no extra panel is showing and otherwise waits in a
 * normal or high-priority queue; each close pops the stack and opens the next queued index, high
 * priority first. Panel instances are created once per index and reused afterwards.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UISceneMenuController : MonoBehaviour
{
    private bool isInit;
    public AbsMainMenuController[] listMainScreenController;
    [SerializeField]
    private TabViewController tabView;
    [SerializeField] private Transform extraParentPanel;
    [SerializeField] private SimpleDataUIShow[] listUIShow;
    [SerializeField] private AbsController[] listExtraUIInstace;
    [SerializeField] private GoToShopButton[] listButtonGoToShop;
    [SerializeField] private Transform transCoin;
    [SerializeField] private Transform transExp;
    [SerializeField] private Transform transGem;
    [SerializeField] private Transform transEnergy;
    [SerializeField] private Transform transGoldCash;
    [SerializeField] private Text txtCounterTime;
    [SerializeField] private Canvas mainMenuCanvas;
    [SerializeField] private CanvasGroup lowestCanvasGroup;
    [SerializeField] private CanvasGroup upperCanvasGroup;
    public CounterMission counterMission;
    [SerializeField] private MainMenuTutorialManager mainTutorialPrefab;
    [SerializeField] private Canvas rootCanvas;
    [SerializeField] private Canvas mainPanelCanvas;
    [SerializeField] private Canvas upperCanvas;
    [SerializeField] private Canvas lowerCanvas;
    [SerializeField] private Canvas extraCanvas;

    private int currentIndexScreen;
    [SerializeField]
    private ScrollRect mainScrollRec;

    public SpecialOfferManager specialOfferController;
    public WatchVideoRewardDailyManager watchVideoDailyManager;
    /// <summary>
    /// Seconds of delay before a requested level-up panel opens once no extra panel is showing.
    /// </summary>
    public static float DELAY_TIME_SHOW_LEVEL_UP = 0.3f;
    /// <summary>
    /// Kept in PlayerPrefs, so a level-up raised elsewhere still shows here after the menu is
    /// entered.
    /// </summary>
    public bool IsRequestingLevelUp
    {
        get
        {
            return PlayerPrefs.GetInt("IS_REQUEST_SHOW_LEVEL_UP", 0) == 1;
        }
        set
        {
            PlayerPrefs.SetInt("IS_REQUEST_SHOW_LEVEL_UP", value ? 1 : 0);
        }
    }

    private float counterDelayLevepUp;
    /// <summary>
    /// Cache of instantiated extra panels keyed by their index into listExtraUIInstace.
    /// </summary>
    private Dictionary<int, AbsController> listExtraUI = new Dictionary<int, AbsController>();
    /// <summary>
    /// Panels currently open; the top is the visible one and is the only one popped on close.
    /// </summary>
    private Stack<AbsController> listExtraUIActivating = new Stack<AbsController>();
    /// <summary>
    /// Pending panel indexes; the high-priority queue is always drained before this one.
    /// </summary>
    private Queue<int> listQueueUIIndex = new Queue<int>();
    private Queue<int> listQueueUIIndexHighPreority = new Queue<int>();
    #region Check Show PopUp
    private const string timeFormat = "{0}m{1}s";
    public static UISceneMenuController instance;
    #endregion

    #region initContanst

    /// <summary>
    /// Detaches the handlers attached in Init from global events and the profile.
    /// </summary>
    private void OnDestroy()
    {
        DataController.instance.UserProfile.OnLevelUp -= RequestShowLevel;

        EventGlobalManager.Instance.delegateExtraScreenClose -= OnExtraScreenClose;
        EventGlobalManager.Instance.delegateOnCounterShow -= ShowTimeCountDown;
        EventGlobalManager.Instance.delegateGetRewardTrans -= GetRewardTransf;
        EventGlobalManager.Instance.delegateMissionChange -= OnMissionChange;
        EventGlobalManager.Instance.delegateSetStateCounterEnergy -= SetStateShowCounterEnergy;
        PlayerPrefManager.UpdateData -= UpdateStateFuel;
    }

    /// <summary>
    /// Sets the static instance before anything else, since handlers and other components reach the
    /// controller through it.
    /// </summary>
    public void Init(Camera cam)
    {
        instance = this;
        rootCanvas.worldCamera = cam;

        // Extra panels (3) draw above the lower bar (2) and main panel (1) but below the upper bar
        // (4).
        rootCanvas.sortingOrder = 0;
        mainPanelCanvas.sortingOrder = 1;
        lowerCanvas.sortingOrder = 2;
        upperCanvas.sortingOrder = 4;
        extraCanvas.sortingOrder = 3;

        watchVideoDailyManager.InitConstant();
        #region Delegate Subscribe

        EventMainMenuManager.instance.delegateOnClickOpenExtraPanel += AddUIExtra;
        EventGlobalManager.Instance.delegateGetRewardTrans += GetRewardTransf;
        EventGlobalManager.Instance.delegateExtraScreenClose += OnExtraScreenClose;
        EventGlobalManager.Instance.delegateOnCounterShow += ShowTimeCountDown;
        EventGlobalManager.Instance.delegateMissionChange += OnMissionChange;
        DataController.instance.UserProfile.OnLevelUp += RequestShowLevel;
        EventMainMenuManager.instance.delegateGoToShop += OnGoToShop;
        EventGlobalManager.Instance.delegateSetStateCounterEnergy += SetStateShowCounterEnergy;
        PlayerPrefManager.UpdateData += UpdateStateFuel;

        #endregion
        for (int i = 0; i < listMainScreenController.Length; i++)
        {
            listMainScreenController[i].InitConstant();
        }

        for (int i = 0; i < listButtonGoToShop.Length; i++)
        {
            listButtonGoToShop[i].Init();
        }


        InitUISimpleDataShow();
        // Starts the level-up delay full, so a pending request waits DELAY_TIME_SHOW_LEVEL_UP
        // after entry.
        counterDelayLevepUp = DELAY_TIME_SHOW_LEVEL_UP;
        EventMainMenuManager.instance.delegateChangeTabIndex += OnChangeTab;
        // Tab view and panel ordering run after the event hookups, so the panels opened on entry
        // already receive close and tab events.
        tabView.InitConstant(this);
        InitOrderExtraPanel();
        counterMission.Init();
        specialOfferController.Init();
        isInit = true;
    }

    private void UpdateStateFuel(USER_DATA_SIMPLE userSimpleData)
    {
        // Reacts only to the unlimited-energy change, hiding the energy countdown text.
        if (userSimpleData != USER_DATA_SIMPLE.IS_UNLIMITED_ENERGY)
            return;
        txtCounterTime.gameObject.SetActive(false);

    }

    /// <summary>
    /// Các panel cần xuất hiện khi bắt đầu vào scene
    /// </summary>
    private void InitOrderExtraPanel()
    {
        // Index 2 is passed as a raw number; whatever is opened first becomes the visible panel,
        // and later requests here queue behind it.
        if (ResultCollection.Instance.isHasResult)
        {
            AddUIExtra(2);
        }
        if (ResultCollection.Instance.hasDefeatedBoss)
        {
            // Routed through the menu event, which reaches AddUIExtra through the handler attached
            // in Init.
            EventMainMenuManager.instance.OnClickOpenExtraPanel(
          (int)IndexExtraUIObject.GROUND_LEVEL, false);


        }
        if (MainMenuTutorialManager.IsFirstTimeTutorial)
        {
            MainMenuTutorialManager tutorial = Instantiate(mainTutorialPrefab);
            tutorial.InitConstant();
        }

        // Daily login is requested as high priority, so if another panel is already open it jumps
        // ahead of the normal queue.
        CheckShowDailyLogin();
        CheckShowVideoAds();
        CheckShowPopUpBuyCar();
    }

    private void CheckShowPopUpBuyCar()
    {
        // Casts the lobby screen by its ScreenID slot; a different type at that slot throws an
        // invalid cast.
        var screen = (LobbyScreenUIController)listMainScreenController[(int)ScreenID.LOBBY_DETAIL];
        // nếu ko phải trường hợp tân thủ
        // vả player mới gần qua ải boss đầu
        // nếu chưa từng hiện
        // và chưa mua car này dnười trước
        if (ResultCollection.Instance.isHasResult
            && !ResultCollection.Instance.hasDefeatedBoss
            && DataController.instance.UserProfile.dataPlayer.levelBoss == 1
             && !screen.isShowPopUpBuyCar
            && !DataController.instance.UserProfile.IsThisCarUnlock((int)ShopItemId.CAR_BOSS_GUN))
        {
            EventMainMenuManager.instance.OnClickOpenExtraPanel(
                (int)IndexExtraUIObject.POP_UP_BUY_CAR, false);
            screen.ActivePopUpBuyCar();

        }
    }

    private void CheckShowVideoAds()
    {
        AdsType type = DataController.instance.videoRewardController.AdsCanShow();
        if (type != AdsType.none)
        {
            if (DataConfig.HASH_ADS_TYPE_TO_INDEX_EXTRA.ContainsKey(type))
            {
                IndexExtraUIObject objExtra = DataConfig.HASH_ADS_TYPE_TO_INDEX_EXTRA[type];
                AddUIExtra((int)objExtra, false);
            }

        }

    }

    private void CheckShowDailyLogin()
    {
        // Compares calendar dates only, so the popup qualifies once the day has changed since the
        // last exit, whatever the hour.
        bool isForDay = UnbiasedTime.Instance.Now.Date > PlayerPrefManager.DayNearestOutGame.Date;
        bool canShowPopUp = DataController.instance.dataInput.dailyGifts.CanShowPopUp();
        if (isForDay && !showedDailyLogin && canShowPopUp)
        {
            showedDailyLogin = true;
            AddUIExtra((int)IndexExtraUIObject.DAILY_CHECK_IN, true);
        }
      
    }
    /// <summary>
    /// Static, so it survives scene reloads and limits the daily popup to once per app session.
    /// </summary>
    static bool showedDailyLogin; 
    public void CheckShowPopUp3Drone()
    {
        var screen = (LobbyScreenUIController)listMainScreenController[(int)ScreenID.LOBBY_DETAIL];
        if (!screen.isShowPopUp3Drone
            && !DataController.instance.UserProfile.dataPlayer.isBought3DronePack)
        {
            EventMainMenuManager.instance.OnClickOpenExtraPanel(
                (int)IndexExtraUIObject.POP_UP_BUY_PACK_3_DRONE, false);
            screen.ActivePopUp3Drone();

        }
    }
    private void InitUISimpleDataShow()
    {
        for (int i = 0; i < listUIShow.Length; i++)
        {
            listUIShow[i].Init(DataController.instance);
        }
    }

    public void UpdateState()
    {
        // Only the active tab screen is updated.
        listMainScreenController[currentIndexScreen].UpdateState();

        // Level-up timing uses Time.deltaTime, so it measures real time only if UpdateState runs
        // once per frame.
        CountForShowLevelUp();

    }
    public void UpdateEachSecond()
    {
        specialOfferController.UpdateEachSecond();
        watchVideoDailyManager.UpdateEachSecond();
        // Only the top panel gets the per-second tick; panels below it are paused.
        if (listExtraUIActivating.Count > 0)
        {
            listExtraUIActivating.Peek().UpdateEachSecond();
        }
    }
    void CountForShowLevelUp()
    {
        // The level-up countdown is frozen while any extra panel is open.
        if (listExtraUIActivating.Count != 0)
            return;

        CounterForShowLevelUp();
    }

    private void CounterForShowLevelUp()
    {
        if (!IsRequestingLevelUp) return;
        // Example: with 0.3 s and 0.1 s frames, three frames bring it to zero or below and the
        // next call opens the panel.
        if (counterDelayLevepUp > 0)
        {
            counterDelayLevepUp -= Time.deltaTime;
        }
        else
        {
            // Cleared before opening so the panel is requested once, even if it is queued behind
            // others.
            IsRequestingLevelUp = false;
            AddUIExtra((int)IndexExtraUIObject.LEVEL_UP);
        }
    }

    private void OnGoToShop()
    {
        this.PostEvent(EventID.OPEN_SHOP);
        // Queued requests are dropped so nothing reopens over the shop.
        listQueueUIIndex.Clear();
        // Each panel closed pops itself off the stack (OnExtraScreenClose), so the top is the next one.
        for (int i = listExtraUIActivating.Count; i > 0; i--)
        {
            listExtraUIActivating.Peek().SetActivePanel(false);
        }
    }

    private void OnExtraScreenClose()
    {
        // Assumes the closing panel is the top of the stack.
        listExtraUIActivating.Pop();
        if (listExtraUIActivating.Count == 0)
        {
            // The main menu canvas returns only when the last panel closes; closing an upper panel
            // keeps the one beneath in charge.
            mainMenuCanvas.enabled = true;
            lowestCanvasGroup.alpha = 1;
            lowestCanvasGroup.interactable = true;
            CheckShowMascotAtShop();
        }
        // Runs after every close, so a queued panel opens on top of any still-open panel.
        OpenQueuePanel();
    }

    private void OnMissionChange()
    {
        AddUIExtra((int)IndexExtraUIObject.COMPLETE_TASK);
    }

    private void OpenQueuePanel()
    {
        int indexExtraPanel;
        // High-priority requests always go first; only one panel opens per close.
        if (listQueueUIIndexHighPreority.Count != 0)
        {
            indexExtraPanel = listQueueUIIndexHighPreority.Dequeue();
            OpenExtraPanel(indexExtraPanel);
        }
        else if (listQueueUIIndex.Count != 0)
        {
            indexExtraPanel = listQueueUIIndex.Dequeue();
            OpenExtraPanel(indexExtraPanel);

        }

    }

    private void OnChangeTab(int index)
    {
        // Re-selecting the current tab does nothing, so InitState runs only on a real change.
        if (currentIndexScreen == index)
        {
            return;
        }
        currentIndexScreen = index;
        listMainScreenController[index].InitState();

    }

    private void AddUIExtra(int index, bool isHighPreority = false)
    {
        // Duplicates are ignored only against the normal queue.
        if (listQueueUIIndex.Contains(index))
        {
            return;
        }
        // With nothing open the panel shows immediately and is never queued.
        if (listExtraUIActivating.Count == 0)
        {
            OpenExtraPanel(index);

        }
        else
        {
            // trường hợp đang là WIN POPUP
            // và cần mở lên LEVEL UP POPUP
            if (isHighPreority)
            {
                listQueueUIIndexHighPreority.Enqueue(index);
            }
            else
            {
                listQueueUIIndex.Enqueue(index);
            }
        }
    }

    private void OpenExtraPanel(int index)
    {
        // Each opening restarts the level-up delay, so a level-up waits the full delay after the
        // stack empties.
        counterDelayLevepUp = DELAY_TIME_SHOW_LEVEL_UP;
        if (listExtraUI.ContainsKey(index))
        {
            AbsController panel = listExtraUI[index];
            // Reused panels are pushed and reactivated; their InitConstant is not called again.
            listExtraUIActivating.Push(panel);
            panel.SetActivePanel(true);

        }
        else
        {
            // First use: clone the prefab at this index, parent it under extraParentPanel keeping
            // local layout, cache it, then initialise it.
            AbsController panel = Instantiate(listExtraUIInstace[index]);
            panel.indexExtraUI = index;
            panel.transform.SetParent(extraParentPanel, false);
            listExtraUI.Add(index, panel);
            listExtraUIActivating.Push(panel);
            panel.InitConstant();
        }
        // The newly opened panel's own flag decides whether the menu beneath is hidden and made
        // non-interactive.
        bool isShowPanel = listExtraUI[index].isHideUnderPanel;
        mainMenuCanvas.enabled = isShowPanel ? false : true;
        lowestCanvasGroup.alpha = isShowPanel ? 0 : 1;
        lowestCanvasGroup.interactable = !isShowPanel;
    }

    public void SetInteractiveUpperCanvas(bool isActive)
    {
        upperCanvasGroup.interactable = isActive;
    }
    private void RequestShowLevel()
    {
        IsRequestingLevelUp = true;
    }

    private Transform GetRewardTransf(TypeGift typeGift)
    {

        // Fuel-related gifts share the energy anchor and X2_COIN uses the coin anchor; any other
        // type returns null.
        Transform reTransform = null;
        switch (typeGift)
        {
            case TypeGift.COIN:
                reTransform = transCoin;
                break;
            case TypeGift.EXP:
                reTransform = transExp;
                break;
            case TypeGift.DIAMOND:
                reTransform = transGem;
                break;
            case TypeGift.FUEL:
                reTransform = transEnergy;
                break;
            case TypeGift.GOLD_CASH:
                reTransform = transGoldCash;
                break;
            case TypeGift.MAX_FUEL:
                reTransform = transEnergy;
                break;
            case TypeGift.UNLIMITED_FUEL:
                reTransform = transEnergy;
                break;
            case TypeGift.X2_COIN:
                reTransform = transCoin;
                break;
        }
        return reTransform;
    }
    #endregion

    #region Check Show PopUp

    private void ShowTimeCountDown(TimeSpan countdownTime)
    {
        // Uses only the minutes and seconds components: 1 h 5 m 10 s shows as "5m10s".
        string secString = string.Format(timeFormat, countdownTime.Minutes, countdownTime.Seconds);
        txtCounterTime.text = secString;
    }

    public void SetStateShowCounterEnergy(bool isShow)
    {
        txtCounterTime.gameObject.SetActive(isShow);
    }


    public void CheckShowMascotAtShop()
    {
        // The mascot is skipped without a result to show, during the first tutorial, with a
        // level-up pending, or while a special offer pack is showing.
        if (!ResultCollection.Instance.isHasResult)
            return;
        if (MainMenuTutorialManager.IsFirstTimeTutorial)
            return;
        if (this.IsRequestingLevelUp)
            return;
        // neu dang hien specialOffer
        if (specialOfferController.IsHavingPack)
            return;

        // Tab slot 4 is cast to the gem shop; the mascot shows only when that shop reports a sale.
        GemShopController gemShopController = (GemShopController)listMainScreenController[4];
        
        if (!gemShopController.IsHaveSale())
            return;

        tabView.ShowMascotShop();

    }

    public void GoToLobby()
    {
        tabView.GoToLobby();
    }

    #endregion

    public void SetStateMainScrollRect(bool isEnable)
    {
        mainScrollRec.enabled = isEnable;
    }
}
