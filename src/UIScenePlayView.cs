/*
 * Drives the in-play HUD. Init links the view to the scene controller, subscribes to the die, win,
 * continue and game-over events and initializes the child UI controllers; after that the scene
 * calls UpdateFrame every frame. A rival tracker shows how many points remain until the next rival
 * from RivalSpawner and, outside endless mode, announces rivals and spawns the boss as the score
 * passes them. Death slows time and opens the continue panel, and EndGame logs the session,
 * restores normal time and loads the main menu.
 */
using Sirenix.OdinInspector;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UIScenePlayView : SerializedMonoBehaviour
{
    ScenePlayController scenePlayController;
    DataController dataController;

    [SerializeField] List<AbsController> listUIGamePlay;
    [SerializeField] Dictionary<IdNotifyInGame, AbsController> listNotify;
    [Header("Panel")]
    [SerializeField] GameObject gameOverObj;
    [SerializeField] Transform transParentGameOver;
    [SerializeField] UI_PanelPlayContinue pnPlaycontinue;
    [SerializeField] SimpleDataUIShow[] showInfos;
    [SerializeField] GameObject pnInfoGame;
    public GameObject fxOverHit;
    [Header("UI Enemy")]
    [SerializeField] Text txtScoreEnemy;
    [SerializeField] Text txtBossFight;
    [SerializeField] Text txtNameEnemy;
    [SerializeField] Image iAvataEnemy;
    [SerializeField] GameObject infoEnemy;
    [SerializeField] GameObject foeAppear;

    [SerializeField] Transform transCoin;
    [SerializeField] Transform transExp;
    [SerializeField] Transform transGem;
    [SerializeField] Transform transEnergy;
    [SerializeField] Transform transGoldCash;

    RivalSpawner rivalSpawn;
    FastString fastStringScore = new FastString(8);
    [HideInInspector]
    public bool isModePlayEndless;
    StringBuilder sbItemCollection;
    IEnumerator slowMotion;
    /// <summary>
    /// Rounded session times, with one entry added per death and all of them logged when the game
    /// ends.
    /// </summary>
    List<int> listTimeSession;
    [Header("Fade Screen")]
    public Animation animStartGame;
    /// <summary>
    /// Accumulates scaled time, so the slow motion after a death adds less to it than real time
    /// does.
    /// </summary>
    float timeSesssion;
   
    /// <summary>
    /// A value of -1 means no rival has been selected yet; otherwise it holds the RivalSpawner
    /// index last shown.
    /// </summary>
    int indexRivalcurrent = -1;
    int currentMissionCollection;
    /// <summary>
    /// Counts down in unscaled seconds to the next notification update. It starts at 0, so the
    /// first frame triggers an update.
    /// </summary>
    float tempCounter;
    float tempDeltaTime;
    /// <summary>
    /// The rival currently shown as the next target; it is announced to the event manager when a
    /// later rival replaces it.
    /// </summary>
    RivalData rivalDataNext;

    /// <summary>
    /// Must run before UpdateFrame, because it creates listTimeSession and sets the references the
    /// other methods read. rivalSpawn and isModePlayEndless are set before SetUpRival, which reads
    /// both.
    /// </summary>
    public void Init(ScenePlayController scenePlayController)
    {
        timeSesssion = 0;
        listTimeSession = new List<int>();
        tempDeltaTime = Time.unscaledDeltaTime;
        this.scenePlayController = scenePlayController;
        dataController = DataController.instance;
        pnPlaycontinue.InitFirst (scenePlayController, dataController);
        gameObject.AddComponent<ScoreGame>().Init(scenePlayController, this);

        rivalSpawn = RivalSpawner.Instance;
        isModePlayEndless = rivalSpawn.IsPlayEndless();
        if (!isModePlayEndless)
            SetUpRival(0);
        // Plays the start animation half a second before the configured start time; with a
        // timeStartGame of 3 it plays at 2.5.
        CoroutineUtil.After(this, DataController.instance.dataInput.timeStartGame - 0.5f, () => animStartGame.Play("PlayIn"));
        for (int i = 0; i < showInfos.Length; i++)
            showInfos[i].Init(dataController);
        InitListenObserver();
        InitModePlay(isModePlayEndless);
        InitUIGamePlay();
        InitNotifyGamePlay();
    }

    #region Init
    void InitUIGamePlay()
    {
        for (int i = 0; i < listUIGamePlay.Count; i++)
        {
            listUIGamePlay[i].InitConstant();
        }
    }

    void InitNotifyGamePlay()
    {
        foreach (KeyValuePair<IdNotifyInGame, AbsController> kvp in listNotify)
        {
            kvp.Value.InitConstant();
        }
    }
    private void OnDestroy()
    {
        EventGlobalManager.Instance.delegateGetRewardTrans -= GetRewardTransf;
    }

    /// <summary>
    /// Resolves the HUD anchor for a reward type through the global delegate registered in
    /// InitListenObserver. Gift types without a case return null.
    /// </summary>
    private Transform GetRewardTransf(TypeGift typeGift)
    {
        Transform tranReward = null;
        switch (typeGift)
        {
            case TypeGift.COIN:
                tranReward = transCoin;
                break;

            case TypeGift.EXP:
                tranReward = transExp;
                break;

            case TypeGift.DIAMOND:
                tranReward = transGem;
                break;

            case TypeGift.FUEL:
                tranReward = transEnergy;
                break;

            case TypeGift.GOLD_CASH:
                tranReward = transGoldCash;
                break;
        }
        return tranReward;
    }

    void InitListenObserver()
    {
        scenePlayController.evenGamePlayManager.OnDie += OnDie;
        scenePlayController.evenGamePlayManager.OnWin += OnWin;
        scenePlayController.evenGamePlayManager.OnPlayContinues += OnPlayContinue;
        scenePlayController.evenGamePlayManager.OnGameOver += OnEndGame;
        EventGlobalManager.Instance.delegateGetRewardTrans += GetRewardTransf;
    }
    #endregion
    public void InitModePlay(bool isEndless)
    {
        if (isEndless)
            infoEnemy.SetActive(false);
    }

    public void UpdateFrame()
    {
        timeSesssion += Time.deltaTime;
        UpdateEachSecond();
    }

    void UpdateEachSecond()
    {
        // Uses unscaled time, so the job and mission update keeps to once per real second even
        // while timeScale is lowered after a death.
        tempCounter -= Time.unscaledDeltaTime;
        if (tempCounter > 0) return;
        tempCounter = 1f;
        listNotify[IdNotifyInGame.JOB_AND_MISSION].UpdateEachSecond();
    }

    /// <summary>
    /// Called with the current score. It first refreshes the remaining score for the displayed
    /// rival. Outside endless mode it then moves to a new rival, but only when RivalSpawner returns
    /// an index that is neither -1 nor the current one.
    /// </summary>
    public void SetUpRival(int score)
    {
        SetUpRepPlayer(score);
        if (isModePlayEndless) return;
        int index = rivalSpawn.GetRivalNext(score);
        if (index == -1 || indexRivalcurrent == index) return;
        // The rival being replaced is the one just passed, so it is announced and, if it is not a
        // boss, the foe-appear banner is shown. On the first call from Init there is no rival yet.
        if (rivalDataNext != null)
        {
            if(!rivalDataNext.IsBoss)
                foeAppear.SetActive(true);
            scenePlayController.evenGamePlayManager.RivalSpanw(rivalDataNext);
        }
        indexRivalcurrent = index;
        rivalDataNext = rivalSpawn.GetRival(indexRivalcurrent);
        // Remaining points, clamped at zero: a rival Score of 500 shows 180 at score 320 and 0 at
        // score 600.
        int distScore = rivalDataNext.Score - score;
        if (distScore <= 0)
            distScore = 0;
        txtScoreEnemy.text = Utils.RoundBigNumber(fastStringScore, distScore);
        if (rivalDataNext.IsBoss)
            iAvataEnemy.sprite = dataController.dataResource.listAvatarBoss[rivalDataNext.IdSprite];
        else
            iAvataEnemy.sprite = dataController.dataResource.GetAvatarRival(rivalDataNext.IdSprite);
    }

    /// <summary>
    /// Does nothing until a rival has been chosen. When the score reaches a boss rival's Score, the
    /// score text is swapped for the boss-fight text and SpawnBoss is called. This repeats on every
    /// call while the score stays at or above that Score.
    /// </summary>
    void SetUpRepPlayer(int score)
    {
        if (rivalDataNext == null) return;
        int distScore = rivalDataNext.Score - score;
        if (distScore <= 0)
        {
            distScore = 0;
            if (rivalDataNext.IsBoss)
            {
                txtBossFight.gameObject.SetActive(true);
                txtScoreEnemy.gameObject.SetActive(false);
                txtNameEnemy.gameObject.SetActive(false);
                scenePlayController.spawnEnemyController.SpawnBoss();
            }
        }
        txtScoreEnemy.text = Utils.RoundBigNumber(fastStringScore, distScore);
    }


    #region delegate
    /// <summary>
    /// Records the session time at death and opens the continue flow. The fixed 0.12 time scale is
    /// the starting point that SlowMotionDie lowers further.
    /// </summary>
    void OnDie()
    {
        listTimeSession.Add(Utils.RoundTimeSession(timeSesssion));
        Analystics.LogEventDie((int)timeSesssion, listTimeSession.Count);
        Time.timeScale = 0.12f;
        // In step 1 of the first-time tutorial, once the boss has been met, the continue panel is
        // skipped. The summary is shown and the game ends after 2 real seconds, which pass
        // normally despite the low time scale.
        if (MainMenuTutorialManager.IsFirstTimeTutorial && MainMenuTutorialManager.TutorialProcess == 1 && ResultCollection.Instance.meetBoss)
        {
            GetComponent<ScoreGame>().OnGameSummary();
            StartCoroutine(DelayEndGame(2));
        }
        else
        {
            pnPlaycontinue.gameObject.SetActive(true);
            pnPlaycontinue.Init();
            pnInfoGame.SetActive(true);
            slowMotion = SlowMotionDie();
            StartCoroutine(slowMotion);
        }
    }

    private IEnumerator DelayEndGame(float time)
    {
        yield return CoroutineUtil.WaitForRealSeconds(time);
        EndGame();
    }

    /// <summary>
    /// Lowers timeScale by 0.01 per step until it reaches about 0.02, so starting from 0.12 it
    /// takes about ten steps. The loop exits at once if the scale has been raised above 0.6.
    /// </summary>
    private IEnumerator SlowMotionDie()
    {
        while (Time.timeScale > 0.02f)
        {
            if (Time.timeScale > 0.6f)
                break;
            Time.timeScale -= 0.01f;
            yield return Yielders.Get(0.015f);
        }
        StopCoroutine(slowMotion);
    }

    void OnWin()
    {
        CoroutineUtil.After(this, 4, () =>
        {
            AudioAssistant.instance.ChangeMusicVolume(0.7f);
            ResultCollection.Instance.isHasResult = true;
            EndGame();
        });
    }

    /// <summary>
    /// Stops any running slow motion before restoring time; otherwise the coroutine would keep
    /// lowering timeScale after the player continues.
    /// </summary>
    void OnPlayContinue()
    {
        if (slowMotion != null)
            StopCoroutine(slowMotion);
        Time.timeScale = 1;
        pnInfoGame.SetActive(false);
    }

    void OnEndGame()
    {
        EndGame();
    }
    #endregion
    #region comfirmResule
    public void EndGame()
    {
        // Time.timeScale is global and survives scene loads, so it is reset here; without this the
        // menu could inherit the slowed scale.
        Time.timeScale = 1;
        ResultCollection.Instance.isHasResult = true;
        int totalTime = Utils.RoundTimeSession(timeSesssion);
        dataController.UserProfile.UpdateSessionTimeLatest(totalTime);
        Analystics.LogSessionTime(dataController.UserProfile.dataPlayer.levelBoss, listTimeSession, totalTime, ResultCollection.Instance.numberClickContinues);
        Analystics.LogTimePlay(dataController.UserProfile.dataPlayer.levelBoss, DataController.instance.UserProfile.dataPlayer.idVehicleSelect, totalTime, ResultCollection.Instance.numberClickContinues);
        if (MainMenuTutorialManager.IsFirstTimeTutorial && MainMenuTutorialManager.TutorialProcess == 1)
            DataController.instance.UserProfile.RemoveDataFake();
        SceneManager.LoadScene("00 MainMenu");
    }
    #endregion

    /// <summary>
    /// After Odin deserializes listNotify, it is replaced with a copy that uses
    /// IdNotifyInGameEnumComparer, so every later lookup, such as the one in UpdateEachSecond, goes
    /// through that comparer.
    /// </summary>
    protected override void OnAfterDeserialize()
    {
        Dictionary<IdNotifyInGame, AbsController> listNotifyWithComparer = new Dictionary<IdNotifyInGame, AbsController>(listNotify, new IdNotifyInGameEnumComparer());
        listNotify = listNotifyWithComparer;
    }
}
