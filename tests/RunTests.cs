// The run ("01 GamePlay") as a player plays it: touch, drag, release and wait, with the car,
// the enemies and the HUD checked on the screen and in the scene.
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test plays a run through typed commands, steering with Aim, Ram or Dodge, and checks the
/// scene and the screen dump.
/// </summary>
public class RunTests : RunTest
{
    [Fact]
    public void G1_PlayCostsFuelAndLoadsTheRun()
    {
        Player.Start();
        Play("wait 1");
        int fuel = DataController.instance.UserProfile.dataPlayer.fuel;
        Play("tap UISceneMenu(Clone)/Main/Tabs/Content/Lobby/btnPlay");
        // The fuel is taken on the tap, before the run loads.
        Assert.Equal(fuel - 1, DataController.instance.UserProfile.dataPlayer.fuel);
        Play("wait 2");
        // Two seconds after the tap the run scene is not loaded yet; three more seconds and it is.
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
        // The touch at x 540 and the drag to 700 move the car to the right of 0.5.
        Play("touch 540 600", "drag 700 600", "wait 0.2");
        float x = Car.transform.position.x;
        Assert.True(x > 0.5f, "car at " + x);
        // A drag to the screen's edge stops the car at the right side marker.
        Play("drag 1080 600", "wait 0.2");
        Assert.Equal(Scene.listDetectSideMap[1].transform.position.x, Car.transform.position.x, 2);
        Play("release");
        // Lifting the finger sets the time scale to 0.1 and shows UI_Job. The next touch restores
        // 1 and hides it.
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
            // Only deaths more than a unit above the car are counted, so enemies that crash into
            // the car are left out.
            if (enemy.transform.position.y > Car.transform.position.y + 1f)
                shot++;
        };
        Play("touch 540 600", "wait 1");
        // No bullet appears in the first second of holding, but some do by 2.5 s.
        Assert.Empty(Object.FindObjectsOfType<ShipBullet>());
        Play("wait 1.5");
        Assert.NotEmpty(Object.FindObjectsOfType<ShipBullet>());
        for (int i = 0; i < 80 && shot == 0; i++)
            SteerAndWait(Aim);
        Assert.True(shot > 0);
        // Bullets end in the weapons' zone, which starts 0.2 units past the top of the view.
        float highest = float.MinValue;
        for (int frame = 0; frame < 60; frame++)
        {
            Engine.Step();
            // Append keeps the running maximum when no bullet is alive on a frame.
            highest = Object.FindObjectsOfType<ShipBullet>().Select(b => b.transform.position.y).Append(highest).Max();
        }
        Assert.InRange(highest, Scene.cameraFollow.orthographicSize - 0.3f, Scene.cameraFollow.orthographicSize + 0.2f);
        int score = Scene.uiScenePlayManager.GetComponent<ScoreGame>().Score;
        Assert.Contains("InfoPlayer/txtScore: " + score, Commands.Show());
    }

    [Fact]
    public void G5_WavesComeDownTheLanes()
    {
        StartRun();
        Play("wait 2");
        // No enemy comes before the first touch, even after two seconds.
        Assert.Empty(Scene.listEnemyController);
        Play("touch 540 600", "wait 1");
        AbsEnemyController enemy = Scene.listEnemyController.First();
        float y = enemy.transform.position.y;
        // A spawned enemy stands exactly on a lane centre.
        Assert.Contains(enemy.transform.position.x, new[] { -2.2f, -1.1f, 0f, 1.1f, 2.2f });
        Play("wait 0.5");
        Assert.True(enemy.transform.position.y < y);
        System.Collections.Generic.HashSet<int> kinds = new System.Collections.Generic.HashSet<int>();
        // Polls for up to 40 s until enemies of ids 2 and 9 have both been seen.
        for (int i = 0; i < 160 && !(kinds.Contains(2) && kinds.Contains(9)); i++)
        {
            Play("wait 0.25");
            kinds.UnionWith(Scene.listEnemyController.Select(e => e.id));
        }
        Assert.Contains(1, kinds);
        Assert.Contains(2, kinds);
        // The missile shooter locks on to the car's lane before it comes down.
        AbsEnemyController missile = Scene.listEnemyController.First(e => e.id == 9);
        Play("wait 1.5");
        Assert.Equal(Car.transform.position.x, missile.transform.position.x, 2);
        // A shooter fires at the car as it comes down the road.
        bool shooterFired = false;
        for (int i = 0; i < 80 && !shooterFired; i++)
        {
            Play("wait 0.25");
            // Looks for a bullet fired by an enemy with id 2.
            shooterFired |= Object.FindObjectsOfType<EnemyBullet>().Any(b => b.enemyController.id == 2);
        }
        Assert.True(shooterFired);
    }

    [Fact]
    public void G7_CrashesHurtTheCarUntilItDies()
    {
        StartRun();
        float hpMax = Car.infoParameterShip.hpMax;
        Play("touch 540 600");
        // Rams for up to 240 steps until the first damage.
        for (int i = 0; i < 240 && Car.infoParameterShip.hpCurrent == hpMax; i++)
            SteerAndWait(Ram);
        Assert.True(Car.infoParameterShip.hpCurrent > 0 && Car.infoParameterShip.hpCurrent < hpMax);
        Play("wait 1");
        // A second later the HUD no longer shows a full bar.
        Assert.DoesNotContain("InfoPlayer/iHP: 100%", Commands.Show());
        DieRamming();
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
        for (int i = 0; i < 80 && killed == null; i++)
            SteerAndWait(Aim);
        Assert.NotNull(killed);
        Assert.False(killed.gameObject.activeSelf);
        Assert.Contains(Scene.listObjectController, o => o is PS_Enemy && o.gameObject.activeSelf);
        ScoreEnemy popUp = (ScoreEnemy)Scene.listObjectController.First(o => o is ScoreEnemy);
        Assert.StartsWith("+", popUp.GetComponentInChildren<TextMesh>(true).text);
    }

    // Drives into what comes until the car dies.
    void DieRamming()
    {
        Play("touch 540 600");
        // Rams for up to 2000 steps; the test fails if the car is still alive.
        for (int i = 0; i < 2000 && !Car.stateParameterShip.isDie; i++)
            SteerAndWait(Ram);
        Assert.True(Car.stateParameterShip.isDie);
    }

    [Fact]
    public void G13_AnAdContinuesTheRunAfterDeath()
    {
        StartRun();
        DieRamming();
        Play("tap " + ContinuePanel + "btn_AdsToContinue", "wait 0.5");
        Assert.False(Car.stateParameterShip.isDie);
        Assert.Equal(Car.infoParameterShip.hpMax, Car.infoParameterShip.hpCurrent);
        Assert.DoesNotContain("PanelPlayContinue", Commands.Show());
    }

    [Fact]
    public void G13_GemsContinueTheRunAfterDeath()
    {
        StartRun();
        DataController.instance.UserProfile.UpdateDiamond(100);
        DieRamming();
        string screen = Commands.Show();
        // The price is the second token of the txtPlayContinue line.
        int price = int.Parse(screen.Split('\n').First(l => l.StartsWith(ContinuePanel + "txtPlayContinue: ")).Split(' ')[1]);
        Play("tap " + ContinuePanel + "btnPlayContinue", "wait 0.5");
        Assert.False(Car.stateParameterShip.isDie);
        Assert.Equal(100 - price, DataController.instance.UserProfile.dataPlayer.diamond);
    }

    [Fact]
    public void G13_WithoutGemsTheStoreRefusesThemAndTheCountdownEndsTheRun()
    {
        MainMenuTutorialManager.IsFirstTimeTutorial = false;
        StartRun();
        DieRamming();
        Play("tap " + ContinuePanel + "btnPlayContinue");
        // With no diamonds, the continue tap opens the gem store instead.
        Assert.Contains(ContinuePanel + "BuyGemContinue/txtPrice: $ 0.99", Commands.Show());
        Play("tap " + ContinuePanel + "BuyGemContinue/btnClickBuy", "wait 1");
        Assert.Contains("Purchase gempack01 -> failed (unpaid)", log.ToString());
        Assert.Equal(0, DataController.instance.UserProfile.dataPlayer.diamond);
        // After leaving the store the run is still on. The countdown then ends it and the menu
        // loads within five more seconds.
        Play("back", "wait 3");
        Assert.DoesNotContain("BuyGemContinue", Commands.Show());
        Assert.Equal(RunScene.Name, UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        Play("wait 5");
        Assert.Equal(MenuScene.Name, UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void G13_TheTutorialRunContinuesForFree()
    {
        StartTutorialRun();
        Play("touch 540 600");
        for (int death = 0; death < 2; death++)
        {
            // The tutorial's car is too strong to die by crashing soon.
            Car.HP(Car.infoParameterShip.hpMax * 10f);
            Assert.Contains("[" + ContinuePanel + "btn_Free]", Commands.Show());
            // The first death taps btn_Free. The second waits 6 s, and the run continues without a
            // tap.
            Play(death == 0 ? "tap " + ContinuePanel + "btn_Free" : "wait 6", "wait 0.5");
            Assert.False(Car.stateParameterShip.isDie);
            Play("wait 3");
        }
        Assert.Equal(0, DataController.instance.UserProfile.dataPlayer.diamond);
    }

    [Fact]
    public void G14_GameOverGoesBackToTheMenuWithTheResult()
    {
        StartRun();
        DieRamming();
        Play("tap " + ContinuePanel + "btnEndContinue");
        // A tap at once finds no button; a second later the same tap works.
        Assert.Contains("no button at", said.ToString());
        Play("wait 1", "tap " + ContinuePanel + "btnEndContinue", "wait 2");
        Assert.Equal(MenuScene.Name, UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        Assert.True(ResultCollection.Instance.isHasResult);
        Assert.Contains("/Result(Clone)/", Commands.Show());
    }

    // The nearest enemy ahead of the car.
    AbsEnemyController Ahead(float reach)
    {
        float carY = Car.transform.position.y;
        // Only enemies strictly above the car and below the reach count; the nearest one is
        // returned.
        return Scene.listEnemyController.Where(e => e.transform.position.y > carY && e.transform.position.y < carY + reach)
            .OrderBy(e => e.transform.position.y).FirstOrDefault();
    }

    float? Aim()
    {
        AbsEnemyController enemy = Ahead(8f);
        return enemy == null ? (float?)null : enemy.transform.position.x;
    }

    // Into the lane of an enemy too close to be shot down first, or into an enemy bullet.
    float? Ram()
    {
        // An enemy less than 1.3 units ahead is driven into.
        AbsEnemyController enemy = Ahead(1.3f);
        if (enemy != null)
            return enemy.transform.position.x;
        float carY = Car.transform.position.y;
        UbhBulletEnemy bullet = Object.FindObjectsOfType<UbhBulletEnemy>().Where(b => b.transform.position.y > carY).OrderBy(b => b.transform.position.y).FirstOrDefault();
        // Steers to where the nearest enemy bullet above the car crosses the car's row, clamped to
        // the outer lanes.
        return bullet == null ? (float?)null : Mathf.Clamp(HitX(bullet, carY), -2.2f, 2.2f);
    }

    [Fact]
    public void G12_TheBossComesAtItsScoreAndItsDeathWinsTheRun()
    {
        MainMenuTutorialManager.IsFirstTimeTutorial = false;
        StartRun();
        DataController.instance.UserProfile.UpdateDiamond(2000);
        Play("touch 540 600");
        bool bossHurt = false, bossFired = false;
        // Plays up to 6000 steps (about 600 s), buying a continue with the diamonds on each death.
        for (int i = 0; i < 6000 && !Car.stateParameterShip.isWin; i++)
        {
            if (Car.stateParameterShip.isDie)
                Play("tap " + ContinuePanel + "btnPlayContinue", "touch 540 600");
            SteerAndWait(Dodge);
            bossHurt |= Scene.bossController != null && Scene.bossController.infoParameter.hp < Scene.bossController.infoParameter.hpMax;
            // A bullet whose enemyController is the boss shows that the boss fired.
            bossFired |= Object.FindObjectsOfType<EnemyBullet>().Any(b => b.enemyController == Scene.bossController);
        }
        Assert.True(bossHurt);
        Assert.True(bossFired);
        Assert.True(Car.stateParameterShip.isWin);
        Assert.True(ResultCollection.Instance.hasDefeatedBoss);
        // Five seconds after the win, the menu scene is active.
        Play("wait 5");
        Assert.Equal(MenuScene.Name, UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }
}
