// Issue 7 jobs of the run, played as a player: the advance gun, the items, distance/speed/score/rivals,
// the scrolling background and the HUD.
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test starts its own run through the RunTest helpers and then plays in steps of a tenth of a
/// second through SteerAndWait. A chooser such as Hunt or Shoot reads the live scene at each step
/// and returns a target x, or null to leave the car where it is.
/// </summary>
public class RunJobsTests : RunTest
{
    // To the nearest item ahead, else into the lane of the nearest enemy ahead to shoot it.
    static float? Hunt()
    {
        // Items down to half a unit below the car still count, so an item the car is already
        // alongside keeps drawing it in. Ordering by y picks the nearest one, and the clamp to
        // ±2.2 keeps the target on the outer lanes of RunTest.lanes.
        float carY = Car.transform.position.y;
        AbsItemInGame item = Scene.listItem.Where(i => i.gameObject.activeSelf && i.transform.position.y > carY - 0.5f).OrderBy(i => i.transform.position.y).FirstOrDefault();
        if (item != null)
            return Mathf.Clamp(item.transform.position.x, -2.2f, 2.2f);
        // Only enemies between 2 and 9 units ahead are chased. With none there the boss is the
        // fallback, and with no boss either the result is null and the car stays put.
        AbsEnemyController enemy = Scene.listEnemyController.Where(e => e.transform.position.y > carY + 2f && e.transform.position.y < carY + 9f)
            .OrderBy(e => e.transform.position.y).FirstOrDefault();
        if (enemy == null)
            enemy = Scene.bossController;
        return enemy == null ? (float?)null : Mathf.Clamp(enemy.transform.position.x, -2.2f, 2.2f);
    }

    // Into the lane of the nearest enemy ahead, keeping out of the lanes of items (G4 counts time
    // that a booster would stop).
    static float? Shoot()
    {
        float carY = Car.transform.position.y;
        // clear(x) holds when no active item from a unit behind the car upward lies within 0.9
        // units of x sideways. Lanes are 1.1 apart, so an item in a neighbouring lane does not
        // block x.
        System.Func<float, bool> clear = x => !Scene.listItem.Any(i => i.gameObject.activeSelf && i.transform.position.y > carY - 1f && Mathf.Abs(i.transform.position.x - x) < 0.9f);
        AbsEnemyController enemy = Scene.listEnemyController.Where(e => e.transform.position.y > carY + 2f && e.transform.position.y < carY + 9f)
            .OrderBy(e => e.transform.position.y).FirstOrDefault();
        if (enemy != null && clear(enemy.transform.position.x))
            return enemy.transform.position.x;
        // When the car's own x is already clear it stays where it is rather than moving to a lane
        // centre.
        if (clear(Car.transform.position.x))
            return null;
        // Otherwise the nearest clear lane is chosen. For example, with the car at 0.3 and an item
        // at 0, lane 0 is blocked, and 1.1 (0.8 away) beats -1.1 (1.4 away). If no lane is clear,
        // FirstOrDefault on the float? sequence gives null and the car stays.
        return new[] { -2.2f, -1.1f, 0f, 1.1f, 2.2f }.Where(clear).OrderBy(x => Mathf.Abs(x - Car.transform.position.x)).Cast<float?>().FirstOrDefault();
    }

    static int Percent(string screen, string bar)
    {
        // Takes the first line of the screen dump that starts with the bar's full path and ": ".
        // Its second space-separated token, with the '%' stripped, is the value, so
        // "…/InfoPlayer/iHP: 73%" gives 73. First throws when the bar is not on screen, which
        // fails the test.
        string line = screen.Split('\n').First(l => l.StartsWith("CanvasPlay/UIScenePlayView/" + bar + ": "));
        return int.Parse(line.Split(' ')[1].TrimEnd('%'));
    }

    // An advance gun bullet just out of the muzzle.
    static bool AdvanceFiring()
    {
        // Only bullets less than 3 units above the car count, so bullets that have travelled
        // further up no longer register as firing.
        return Object.FindObjectsOfType<PiercingBullet>().Any(b => b.transform.position.y < Car.transform.position.y + 3f);
    }

    static bool Running()
    {
        // False once the scene or the car is gone, or the car has died or won; the test loops stop
        // on it.
        return Scene != null && Car != null && !Car.stateParameterShip.isDie && !Car.stateParameterShip.isWin;
    }

    // A volley of the advance gun with its side waves: advance bullets side by side.
    static bool SideAdvanceFiring()
    {
        // Bullets are grouped by their exact y. Any two sharing a y count as a side-by-side
        // volley.
        return Object.FindObjectsOfType<PiercingBullet>().GroupBy(b => b.transform.position.y).Any(row => row.Count() > 1);
    }

    // A run on the piercing gun set, with the advance gun at that level, holding the finger down.
    void StartAdvanceRun(int level)
    {
        // The profile changes below are written after Player.Start and before GoToNextScene loads
        // the run.
        MainMenuTutorialManager.IsFirstTimeTutorial = false;
        Player.Start();
        UserProfileController profile = DataController.instance.UserProfile;
        int car = profile.dataPlayer.idVehicleSelect;
        profile.UpdateLevelAdvanceGunVehicle(car, level);
        profile.UpdateIndexGunSet(car, IndexGunSet.PIERCING);
        profile.UpdateLevelArmorVehicle(car, 4);
        DataController.instance.GoToNextScene();
        Play("wait 5");
        // Seeding after the load wait fixes the random sequence from here on.
        Random.InitState(7);
        Play("touch 540 600");
    }

    [Fact]
    public void G4_TheAdvanceGunFiresInWindowsAfterItsCoolDown()
    {
        StartAdvanceRun(1);
        InfoParameterVehicle info = Car.infoParameterShip;
        // Time is counted as 0.1 per SteerAndWait step, not read from the game clock.
        float time = 0f, firstShot = -1f, lastShot = -1f, windowEnd = -1f, secondWindow = -1f;
        bool sideFired = false;
        // The loop runs for at most 400 steps (about 40 s of play), and stops sooner once the
        // second window is found or the run ends.
        for (int i = 0; i < 400 && secondWindow < 0f && Running(); i++)
        {
            SteerAndWait(Shoot);
            // Checked at every step, so that a booster picked up despite Shoot would fail the test
            // rather than skew the timings.
            Assert.False(Car.stateParameterShip.isBoosting);
            time += 0.1f;
            sideFired |= SideAdvanceFiring();
            if (!AdvanceFiring())
                continue;
            if (firstShot < 0f)
                firstShot = time;
            else if (windowEnd < 0f && time - lastShot > 1f)
            {
                windowEnd = lastShot;
                secondWindow = time;
            }
            lastShot = time;
        }
        // If a window was never seen, the -1 start values fall outside these ranges and the test
        // fails.
        Assert.InRange(firstShot, info.advanceCoolDown, info.advanceCoolDown + 3f);
        Assert.InRange(windowEnd - firstShot, info.advanceDuration - 1f, info.advanceDuration + 1f);
        Assert.InRange(secondWindow - windowEnd, info.advanceCoolDown - 1.5f, info.advanceCoolDown + 1.5f);
        Assert.True(sideFired);
    }

    [Fact]
    public void G4_ALockedAdvanceGunNeverFires()
    {
        // Level 0 is the locked advance gun.
        StartAdvanceRun(0);
        for (int i = 0; i < 150 && Running(); i++)
        {
            SteerAndWait(Shoot);
            Assert.False(AdvanceFiring());
        }
        // Checks that the loop ran all 150 steps instead of ending with the car dead or winning.
        Assert.True(Running());
    }

    // The timed effect running on the car, if any.
    static string Effect()
    {
        // The checks run in a fixed order, so a running booster hides an armor or power-up effect
        // behind it.
        if (Car.stateParameterShip.isBoosting)
            return "booster";
        if (Car.infoParameterShip.amor > 0f)
            return "armor";
        if (Car.infoParameterShip.levelPowerUp > 0)
            return "power-up";
        return Car.itemVehicleController.isMagnetItem ? "magnet" : null;
    }

    [Fact]
    public void G8_PickingUpItemsAddsCoinsAndRunsTimedEffects()
    {
        MainMenuTutorialManager.IsFirstTimeTutorial = false;
        StartRun();
        Play("touch 540 600");
        string effect = null;
        // The loop keeps hunting, for up to 900 steps, until an effect has been seen and at least
        // one coin is collected.
        for (int i = 0; i < 900 && (effect == null || ResultCollection.Instance.coin == 0) && Running(); i++)
        {
            SteerAndWait(Hunt);
            // ?? keeps the first effect seen, even after a later one replaces it.
            effect = effect ?? Effect();
        }
        Assert.True(ResultCollection.Instance.coin > 0);
        Assert.Contains("InfoPlayer/txtCoin: " + ResultCollection.Instance.coin, Commands.Show());
        Assert.NotNull(effect);
        // Waits up to 150 steps with Shoot, which stays out of item lanes so no new pick-up
        // restarts the effect, until the car's effect differs from the one recorded.
        for (int i = 0; i < 150 && Effect() == effect && Running(); i++)
            SteerAndWait(Shoot);
        Assert.NotEqual(effect, Effect());
    }

    [Fact]
    public void G11_DistanceRaisesTheSpeedAndTheScoreAndRivalsArePassed()
    {
        MainMenuTutorialManager.IsFirstTimeTutorial = false;
        StartRun();
        // The diamonds pay for the continues bought in the loop on each death.
        DataController.instance.UserProfile.UpdateDiamond(2000);
        Assert.Equal(1f, Scene.gameSpeed);
        Play("touch 540 600");
        ScoreGame score = Scene.uiScenePlayManager.GetComponent<ScoreGame>();
        BackgroundManager road = Object.FindObjectOfType<BackgroundManager>();
        int lastScore = 0;
        // The loop goes on while a booster runs, so the speed read afterwards is not the raised
        // boost speed.
        for (int i = 0; i < 2000 && (road.GetDistance() < 120f || Car.stateParameterShip.isBoosting) && !Car.stateParameterShip.isWin; i++)
        {
            if (Car.stateParameterShip.isDie)
                Play("tap CanvasPlay/UIScenePlayView/PanelPlayContinue/btnPlayContinue", "touch 540 600");
            SteerAndWait(Hunt);
            // The score may only drop on a step where the car has died.
            Assert.True(score.Score >= lastScore || Car.stateParameterShip.isDie);
            lastScore = score.Score;
        }
        Play("wait 0.2");
        // Precision 1 compares to one decimal place, so any speed that rounds to 1.1 passes.
        Assert.Equal(1.1f, Scene.gameSpeed, 1);
        Assert.True(RivalSpawner.Instance.GetNumberRivalPass() > 0);
        Assert.Contains("InfoPlayer/txtScore: " + score.Score, Commands.Show());
    }

    [Fact]
    public void G16_TheRoadScrollsAndTheHudFollowsTheRun()
    {
        MainMenuTutorialManager.IsFirstTimeTutorial = false;
        StartRun();
        DataController.instance.UserProfile.UpdateDiamond(2000);
        // The boss bar is not on screen at the start.
        Assert.DoesNotContain("UI_Boss/", Commands.Show());
        Renderer road = Object.FindObjectOfType<BackgroundManager>().scrollBackgroundMain.GetComponent<Renderer>();
        float offset = road.material.mainTextureOffset.y;
        Play("touch 540 600", "wait 1");
        Assert.True(road.material.mainTextureOffset.y > offset);
        AbsDecorateController deco = null;
        float decoY = 0f;
        ScoreGame score = Scene.uiScenePlayManager.GetComponent<ScoreGame>();
        bool bossHurt = false, decoMoved = false;
        for (int i = 0; i < 1200 && !(bossHurt && decoMoved); i++)
        {
            if (Car.stateParameterShip.isDie)
                Play("tap " + ContinuePanel + "btnPlayContinue", "touch 540 600");
            SteerAndWait(Hunt);
            // Movement is checked before a new decoration is looked up. As a result, the step that
            // records decoY never compares against itself.
            decoMoved |= deco != null && deco.transform.position.y < decoY;
            if (deco == null && (deco = Object.FindObjectOfType<AbsDecorateController>()) != null)
                decoY = deco.transform.position.y;
            // The boss counts as hurt once its hp is below hpMax on any step.
            bossHurt |= Scene.bossController != null && Scene.bossController.infoParameter.hp < Scene.bossController.infoParameter.hpMax;
            if (Car.stateParameterShip.isWin)
                break;
        }
        Assert.True(decoMoved);
        Assert.True(bossHurt);
        // The bars fill over a second of unscaled time: the slow motion of a lifted finger lets them catch up.
        Play("release", "wait 1.2");
        string screen = Commands.Show();
        Assert.Contains("InfoPlayer/txtScore: " + score.Score, screen);
        // HUD bars are compared to the true ratios with a tolerance of 3 points. For example, 45
        // of 60 hp is 75, so 72 to 78 passes.
        int hp = Mathf.RoundToInt(100f * Car.infoParameterShip.hpCurrent / Car.infoParameterShip.hpMax);
        Assert.InRange(Percent(screen, "InfoPlayer/iHP"), hp - 3, hp + 3);
        int bossHp = Mathf.RoundToInt(100f * Scene.bossController.infoParameter.hp / Scene.bossController.infoParameter.hpMax);
        Assert.InRange(Percent(screen, "UI_Boss/iHP"), bossHp - 3, bossHp + 3);
        // The boss bar must show a loss, not just match a full boss.
        Assert.True(Percent(screen, "UI_Boss/iHP") < 100);
    }
}
