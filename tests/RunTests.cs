// The run ("01 GamePlay") as a player plays it: touch, drag, release and wait, with the car,
// the enemies and the HUD checked on the screen and in the scene.
using System.Linq;
using UnityEngine;
using Xunit;

public class RunTests : GameTest, System.IDisposable
{
    readonly Commands commands = new Commands(System.IO.TextWriter.Null);

    // A run's totals live in a static the game makes once a process: each test starts with none
    // and leaves none, as a new start of the game would.
    public RunTests()
    {
        ForgetRunTotals();
    }

    void System.IDisposable.Dispose()
    {
        ForgetRunTotals();
        Dispose();
    }

    static void ForgetRunTotals()
    {
        typeof(ResultCollection).GetField("instance", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
    }

    ScenePlayController Scene
    {
        get { return ScenePlayController.instance; }
    }

    AbsVehicleController Car
    {
        get { return Scene.shipController; }
    }

    // From the start to a running road, by the loader the lobby's Play calls.
    void StartRun()
    {
        Player.Start();
        Random.InitState(7);
        DataController.instance.GoToNextScene();
        Play("wait 5");
    }

    void Play(params string[] lines)
    {
        foreach (string line in lines)
            commands.Run(line);
    }

    [Fact]
    public void G1_PlayCostsFuelAndLoadsTheRun()
    {
        Player.Start();
        Play("wait 1");
        int fuel = DataController.instance.UserProfile.dataPlayer.fuel;
        Object.FindObjectOfType<LobbyScreenUIController>().OnClickButtonPlay();
        Assert.Equal(fuel - 1, DataController.instance.UserProfile.dataPlayer.fuel);
        Play("wait 2");
        Assert.True(ScenePlayController.instance == null);
        Play("wait 3");
        Assert.True(Scene.isInit);
        Assert.Equal(Car.yStartStand, Car.transform.position.y, 2);
        Assert.Contains("InfoPlayer/iHP: 100%", Commands.Show());
    }

    [Fact]
    public void G2_DragSteersWithinTheRoadAndReleaseSlowsDown()
    {
        StartRun();
        Play("touch 540 600", "drag 700 600", "wait 0.2");
        float x = Car.transform.position.x;
        Assert.True(x > 0.5f, "car at " + x);
        Play("drag 1080 600", "wait 0.2");
        Assert.Equal(Scene.listDetectSideMap[1].transform.position.x, Car.transform.position.x, 2);
        Play("release");
        Assert.Equal(0.1f, Time.timeScale, 2);
        Assert.Contains("UI_Job", Commands.Show());
        Play("touch 540 600");
        Assert.Equal(1f, Time.timeScale);
        Assert.DoesNotContain("UI_Job", Commands.Show());
    }

    [Fact]
    public void G3_HoldingFiresAndBulletsKillEnemies()
    {
        StartRun();
        int shot = 0;
        Scene.evenGamePlayManager.OnEnemyDie += (enemy, score) =>
        {
            if (enemy.transform.position.y > Car.transform.position.y + 1f)
                shot++;
        };
        Play("touch 540 600", "wait 1");
        Assert.Empty(Object.FindObjectsOfType<ShipBullet>());
        Play("wait 1.5");
        Assert.NotEmpty(Object.FindObjectsOfType<ShipBullet>());
        Play("wait 4");
        Assert.True(shot > 0);
        int score = Scene.uiScenePlayManager.GetComponent<ScoreGame>().Score;
        Assert.Contains("InfoPlayer/txtScore: " + score, Commands.Show());
    }

    [Fact]
    public void G5_WavesComeDownTheLanes()
    {
        StartRun();
        Play("wait 2");
        Assert.Empty(Scene.listEnemyController);
        Play("touch 540 600", "wait 1");
        AbsEnemyController enemy = Scene.listEnemyController.First();
        float y = enemy.transform.position.y;
        Assert.Contains(enemy.transform.position.x, new[] { -2.2f, -1.1f, 0f, 1.1f, 2.2f });
        Play("wait 0.5");
        Assert.True(enemy.transform.position.y < y);
        System.Collections.Generic.HashSet<int> kinds = new System.Collections.Generic.HashSet<int>();
        bool enemyFire = false;
        for (int i = 0; i < 40; i++)
        {
            Play("wait 0.5");
            kinds.UnionWith(Scene.listEnemyController.Select(e => e.id));
            enemyFire |= Object.FindObjectsOfType<UbhBulletEnemy>().Length > 0;
        }
        Assert.Contains(1, kinds);
        Assert.True(kinds.Count > 1);
        Assert.True(enemyFire);
    }

    [Fact]
    public void G7_CrashesHurtTheCarUntilItDies()
    {
        StartRun();
        float hpMax = Car.infoParameterShip.hpMax;
        Play("touch 540 600", "drag 751 600", "wait 2.5");
        Assert.True(Car.infoParameterShip.hpCurrent < hpMax);
        Assert.DoesNotContain("InfoPlayer/iHP: 100%", Commands.Show());
        for (int i = 0; i < 120 && !Car.stateParameterShip.isDie; i++)
            Play("wait 0.5");
        Assert.True(Car.stateParameterShip.isDie);
        Play("wait 1");
        string screen = Commands.Show();
        Assert.Contains("InfoPlayer/iHP: 0%", screen);
        Assert.Contains("PanelPlayContinue/btnEndContinue", screen);
    }

    [Fact]
    public void G6_AShotEnemyExplodesAndScores()
    {
        StartRun();
        AbsEnemyController killed = null;
        Scene.evenGamePlayManager.OnEnemyDie += (enemy, score) =>
        {
            if (killed == null && enemy.transform.position.y > Car.transform.position.y + 1f)
                killed = enemy;
        };
        Play("touch 540 600");
        for (int i = 0; i < 40 && killed == null; i++)
            Play("wait 0.25");
        Assert.NotNull(killed);
        Assert.False(killed.gameObject.activeSelf);
        Assert.Contains(Scene.listObjectController, o => o is PS_Enemy && o.gameObject.activeSelf);
        ScoreEnemy popUp = (ScoreEnemy)Scene.listObjectController.First(o => o is ScoreEnemy);
        Assert.StartsWith("+", popUp.GetComponentInChildren<TextMesh>(true).text);
    }

    // Dies holding the middle lane; the ad continue revives, the end button leaves for the menu.
    void DieInTheMiddle()
    {
        Play("touch 540 600");
        for (int i = 0; i < 240 && !Car.stateParameterShip.isDie; i++)
            Play("wait 0.5");
        Assert.True(Car.stateParameterShip.isDie);
    }

    [Fact]
    public void G13_AnAdContinuesTheRunAfterDeath()
    {
        StartRun();
        DieInTheMiddle();
        Play("tap CanvasPlay/UIScenePlayView/PanelPlayContinue/btn_AdsToContinue", "wait 0.5");
        Assert.False(Car.stateParameterShip.isDie);
        Assert.Equal(Car.infoParameterShip.hpMax, Car.infoParameterShip.hpCurrent);
        Assert.DoesNotContain("PanelPlayContinue", Commands.Show());
        DieInTheMiddle();
        Assert.DoesNotContain("btn_AdsToContinue", Commands.Show());
    }

    [Fact]
    public void G14_GameOverGoesBackToTheMenuWithTheResult()
    {
        StartRun();
        DieInTheMiddle();
        Play("tap CanvasPlay/UIScenePlayView/PanelPlayContinue/btnEndContinue", "wait 2");
        Assert.Equal(MenuScene.Name, UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        Assert.True(ResultCollection.Instance.isHasResult);
        Assert.Contains("/Result(Clone)/", Commands.Show());
    }

    // A quarter second of play that steers out of a lane with an enemy or an enemy bullet ahead.
    void DodgeAndWait()
    {
        float[] lanes = { -2.2f, -1.1f, 0f, 1.1f, 2.2f };
        float carX = Car.transform.position.x, carY = Car.transform.position.y;
        System.Func<float, int> danger = x =>
            Scene.listEnemyController.Count(e => Mathf.Abs(e.transform.position.x - x) < 1f && e.transform.position.y > carY - 1f && e.transform.position.y < carY + 7f)
            + Object.FindObjectsOfType<UbhBulletEnemy>().Count(b => b.transform.position.y > carY - 1f
                && Mathf.Abs(b.transform.position.x - Mathf.Tan(b.transform.eulerAngles.z * Mathf.Deg2Rad) * (carY - b.transform.position.y) - x) < 0.9f);
        if (danger(carX) > 0)
        {
            float lane = lanes.OrderBy(x => danger(x) * 100 + Mathf.Abs(x - carX)).First();
            float worldPerPixel = Scene.cameraFollow.orthographicSize * 2f * Scene.cameraFollow.aspect / Screen.width * DataController.instance.UserProfile.dataPlayer.sensitivity;
            Play("drag " + (int)(540 + lane / worldPerPixel) + " 600");
        }
        Play("wait 0.25");
    }

    [Fact]
    public void G12_TheBossComesAtItsScoreAndItsDeathWinsTheRun()
    {
        StartRun();
        Play("touch 540 600");
        bool bossHurt = false;
        for (int i = 0; i < 2400 && !Car.stateParameterShip.isWin; i++)
        {
            if (Car.stateParameterShip.isDie)
                Play("tap CanvasPlay/UIScenePlayView/PanelPlayContinue/btn_AdsToContinue", "touch 540 600");
            DodgeAndWait();
            bossHurt |= Scene.bossController != null && Scene.bossController.infoParameter.hp < Scene.bossController.infoParameter.hpMax;
        }
        Assert.True(bossHurt);
        Assert.True(Car.stateParameterShip.isWin);
        Assert.True(ResultCollection.Instance.hasDefeatedBoss);
        Play("wait 5");
        Assert.Equal(MenuScene.Name, UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }
}
