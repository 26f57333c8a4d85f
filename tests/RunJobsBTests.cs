// The run's boss win back to the map, the drones, the fever stages and the first-run tutorial, played as RunTests plays.
using System.Linq;
using UnityEngine;
using Xunit;

public class RunJobsBTests : RunTest
{
    [Fact]
    public void G12_ABossWinReturnsToTheMapWhichPaysTheBossReward()
    {
        // Tutorial off, then 2000 gems; the rewards are measured from the amounts after the run,
        // so gems spent on continues don't affect the check.
        MainMenuTutorialManager.IsFirstTimeTutorial = false;
        StartRun();
        DataController.instance.UserProfile.UpdateDiamond(2000);
        Play("touch 540 600");
        // Up to 6000 steps of dodging, tapping the continue panel's play button and touching again
        // whenever the car dies, until the boss is beaten.
        for (int i = 0; i < 6000 && !Car.stateParameterShip.isWin; i++)
        {
            if (Car.stateParameterShip.isDie)
                Play("tap " + ContinuePanel + "btnPlayContinue", "touch 540 600");
            SteerAndWait(Dodge);
        }
        Assert.True(Car.stateParameterShip.isWin);
        DataPlayer player = DataController.instance.UserProfile.dataPlayer;
        // levelBoss is read before the map pays, so it picks the beaten boss's reward entry.
        int levelBoss = player.levelBoss;
        LevelBossData boss = DataController.instance.dataInput.listLevelBoss[levelBoss];
        Do("wait 5");
        Assert.Equal(MenuScene.Name, UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        Do("wait 10");
        // The amounts are taken once the result panel is up; closing it opens the map, which must
        // add the boss's coins and gems and move levelBoss on by 1.
        long coin = player.coin;
        int gem = player.diamond;
        Do("tap " + Panels + "Result(Clone)/closeBtn");
        Do("wait 3");
        Assert.Contains("[" + Panels + "Map(Clone)/closeBtn]", Commands.Show());
        Assert.Equal(coin + boss.coinReward, player.coin);
        Assert.Equal(gem + boss.gemReward, player.diamond);
        Assert.Equal(levelBoss + 1, player.levelBoss);
    }

    [Fact]
    public void G9_OwnedDronesComeToTheCarFireAndRepairThenLeave()
    {
        Boot();
        // Drones 50 and 53 are owned before entering the run, and up to ten more seconds are
        // allowed for both to arrive.
        DataController.instance.UserProfile.UnlockNewDrone(50);
        DataController.instance.UserProfile.UnlockNewDrone(53);
        DataController.instance.GoToNextScene();
        Play("wait 5");
        for (int i = 0; i < 100 && Scene.listDroneController.Count < 2; i++)
            Play("wait 0.1");
        // Single requires exactly one gun drone and one repair drone.
        BaseDroneController gun = Scene.listDroneController.Single(d => d is NormalDroneController);
        BaseDroneController repair = Scene.listDroneController.Single(d => d is RepairlDroneController);
        GameObject fxRepair = Car.itemVehicleController.fxDroneHp;
        Assert.True(fxRepair.activeSelf);
        // HP deals 30 damage; within a second the repair drone must raise hp.
        Car.HP(30f);
        float hp = Car.infoParameterShip.hpCurrent;
        Play("wait 1");
        Assert.True(Car.infoParameterShip.hpCurrent > hp);
        Assert.Contains(Object.FindObjectsOfType<UbhBullet>(), b => b.name.StartsWith("Bullet_Drone"));
        Assert.DoesNotContain("Exception:", log.ToString());
        bool gunLeft = false;
        // From the second already waited up to drone 53's level-1 duration, in 0.1-second steps,
        // gunLeft records whether the gun drone went inactive at any step; HASH_ID_DRONE maps the
        // id to its list index.
        for (float t = 1f; t < DataController.instance.dataInput.listDataDrone[DataConfig.HASH_ID_DRONE[53]].GetDuration(1); t += 0.1f)
        {
            Play("wait 0.1");
            gunLeft |= !gun.gameObject.activeSelf;
        }
        Assert.True(gunLeft);
        Assert.DoesNotContain(repair, Scene.listDroneController);
        Assert.False(fxRepair.activeSelf);
    }

    [Fact]
    public void G15_TheFirstRunIsTheTutorialLevelWithAFullyUpgradedCarThatTheBossOutlasts()
    {
        StartTutorialRun();
        Assert.True(Scene.isInit);
        UserProfileController profile = DataController.instance.UserProfile;
        DataInputController input = DataController.instance.dataInput;
        // The tutorial profile drives car 18, its only car, with the machine gun at the count of
        // its upgrade prices, owns every drone, and has a rival whose top score equals the
        // tutorial boss's score.
        Assert.Equal(18, profile.dataPlayer.idVehicleSelect);
        VehicleInventory car = profile.dataPlayer.listVehicleInventory.Single();
        Assert.Equal(input.listDataVehicle[DataConfig.HASH_ID_VEHICLE[18]].quantityCoinUpgradeMachineGun.Length, car.baseLevelMachineGun);
        Assert.Equal(input.listDataDrone.Count, profile.dataPlayer.listDroneInventory.Count);
        Assert.Equal(input.levelBossTut1.bossScore, profile.dataPlayer.listRivalData.Max(r => r.Score));
        Play("touch 540 600");
        System.Collections.Generic.HashSet<System.Type> drones = new System.Collections.Generic.HashSet<System.Type>();
        // Out of the way until the boss comes, then at it head on: the tutorial's boss outlasts the car.
        for (int i = 0; i < 600 && !Car.stateParameterShip.isWin && !Car.stateParameterShip.isDie; i++)
        {
            // Dodge while no boss exists, then steer under it clamped to ±2.2; drone types seen on
            // any step are collected.
            SteerAndWait(Scene.bossController == null ? (System.Func<float?>)Dodge : () => Mathf.Clamp(Scene.bossController.transform.position.x, -2.2f, 2.2f));
            drones.UnionWith(Scene.listDroneController.Select(d => d.GetType()));
        }
        Assert.True(Car.stateParameterShip.isDie);
        Assert.True(ResultCollection.Instance.meetBoss);
        Assert.Contains(typeof(NormalDroneController), drones);
        // Dying after meeting the boss ends the tutorial run: no continue, back to the menu, the first boss still ahead.
        Assert.DoesNotContain("PanelPlayContinue", Commands.Show());
        // After the death the tutorial profile is gone: the menu has car 10 again, no drones and
        // levelBoss 0.
        Play("wait 5");
        Assert.Equal(MenuScene.Name, UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        Assert.False(ResultCollection.Instance.hasDefeatedBoss);
        Assert.Equal(0, profile.dataPlayer.levelBoss);
        Assert.Equal(10, profile.dataPlayer.idVehicleSelect);
        Assert.Empty(profile.dataPlayer.listDroneInventory);
        Assert.DoesNotContain("Exception:", log.ToString());
    }

    [Fact]
    public void G9_EveryKindOfOwnedDroneComesInTurn()
    {
        Boot();
        // Every drone id is unlocked; the loop runs up to 900 steps until every id has been seen,
        // while beamHit records whether any plasma drone's hit effect showed on any step.
        foreach (int id in DataConfig.HASH_ID_DRONE.Keys)
            DataController.instance.UserProfile.UnlockNewDrone(id);
        DataController.instance.GoToNextScene();
        Play("wait 5", "touch 540 600");
        System.Collections.Generic.HashSet<int> drones = new System.Collections.Generic.HashSet<int>();
        bool beamHit = false;
        for (int i = 0; i < 900 && drones.Count < DataConfig.HASH_ID_DRONE.Count; i++)
        {
            SteerAndWait(Dodge);
            drones.UnionWith(Scene.listDroneController.Select(d => d.id));
            beamHit |= Scene.listDroneController.OfType<PlasmaDroneController>().Any(d => d.effectHit.activeSelf);
        }
        Assert.Equal(DataConfig.HASH_ID_DRONE.Count, drones.Count);
        Assert.True(beamHit);
    }

    /// <summary>
    /// Parses the HUD coin text: from a line ending ": 120" the second space-separated word gives
    /// 120; First throws if the line is missing.
    /// </summary>
    static int HudCoin()
    {
        return int.Parse(Commands.Show().Split('\n').First(l => l.StartsWith("CanvasPlay/UIScenePlayView/InfoPlayer/txtCoin: ")).Split(' ')[1]);
    }

    // A plane of the bonus stage on its path.
    static AbsPlanesController Plane()
    {
        return Scene.listEnemyController.OfType<AbsPlanesController>().FirstOrDefault();
    }

    [Fact]
    public void G10_FeverItemsStartTheDragonStageWhenFastAndTheTempestStageOtherwise()
    {
        StartRun();
        DataController.instance.UserProfile.UnlockPickUp((int)IdPickUp.FEVER_2);
        Play("touch 540 600", "wait 1");
        // Fever alone, without a boost, doesn't start the dragon stage; boosting first does.
        DropOnCar(IdItemInGame.FEVER);
        Assert.False(Car.stateParameterShip.isFever2);

        DropOnCar(IdItemInGame.BOOSTER);
        DropOnCar(IdItemInGame.FEVER);
        Assert.True(Car.stateParameterShip.isFever2);
        Assert.NotNull(Object.FindObjectOfType<CloudManager>());
        Play("wait 3");
        Assert.True(Car.dragonFever2Controller.gameObject.activeSelf);
        // Up to ten seconds for the first rock; the plane then present must be the dragon stage's
        // box.
        for (int i = 0; i < 100 && Object.FindObjectOfType<RockDeco>() == null; i++)
            Play("wait 0.1");
        RockDeco rock = Object.FindObjectOfType<RockDeco>();
        Assert.NotNull(rock);
        Assert.Equal(IdEnemy.BOX_FEVER_2, (IdEnemy)Plane().id);
        // A rock's sorting order rises once each half second.
        int order = rock.GetComponent<SpriteRenderer>().sortingOrder;
        Play("wait 1");
        // Over one second two half-second rises give 2; 1 is allowed for timing.
        Assert.InRange(rock.GetComponent<SpriteRenderer>().sortingOrder - order, 1, 2);
        // The dragon's beam shoots planes down, and the magnet brings their coins.
        int coin = ResultCollection.Instance.coin, coinInFever = coin;
        for (int i = 0; i < 300 && Car.stateParameterShip.isFever2; i++)
        {
            coinInFever = ResultCollection.Instance.coin;
            Play("wait 0.1");
        }
        Assert.True(coinInFever > coin);
        Assert.False(Car.stateParameterShip.isFever2);
        Play("wait 3");
        // Three seconds after the stage ends the dragon is hidden and no plane remains.
        Assert.False(Car.dragonFever2Controller.gameObject.activeSelf);
        Assert.Null(Plane());

        DataController.instance.UserProfile.UnlockPickUp((int)IdPickUp.FEVER_1);
        // The boost is waited out so the next fever item finds the car slow and starts the tempest
        // stage.
        for (int i = 0; i < 100 && Car.stateParameterShip.isBoosting; i++)
            Play("wait 0.1");
        DropOnCar(IdItemInGame.FEVER);
        Assert.True(Car.stateParameterShip.isFever1);
        for (int i = 0; i < 100 && Plane() == null; i++)
            Play("wait 0.1");
        AbsPlanesController plane = Plane();
        Assert.Equal(IdEnemy.BOX_FEVER_1, (IdEnemy)plane.id);
        // The plane's position must change within half a second as it follows its path.
        Vector3 start = plane.transform.position;
        Play("wait 0.5");
        Assert.NotEqual(start, plane.transform.position);
        Assert.NotEmpty(Object.FindObjectsOfType<TempestBullet>());
        // The tempest guns shoot planes down, and the HUD's coins rise with theirs.
        int hudCoin = HudCoin(), hudCoinInFever = hudCoin;
        for (int i = 0; i < 300 && Car.stateParameterShip.isFever1; i++)
        {
            hudCoinInFever = HudCoin();
            Play("wait 0.1");
        }
        Assert.True(hudCoinInFever > hudCoin);
        Assert.False(Car.stateParameterShip.isFever1);
        Assert.DoesNotContain("Exception:", log.ToString());
    }
}
