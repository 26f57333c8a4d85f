// The rules the run's classes hold, checked through the game's own code once a run has started:
// damage through the armor, the items' timed effects, a bullet's hit, the boss's death and a drone's life.
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// These tests call the game's methods directly (HP, ActiveAmor, SpawnBullet, SpawnBoss) and
/// advance the engine by hand, instead of playing by touch.
/// </summary>
public class RunRulesTests : RunTest
{
    [Fact]
    public void DamageEmptiesTheArmorFirstThenTheHpAndKillsAtZero()
    {
        StartRun();
        InfoParameterVehicle info = Car.infoParameterShip;
        float hpMax = info.hpMax;
        Car.itemVehicleController.ActiveAmor(50f, 8f);
        // 30 damage against 50 armor leaves 20 armor and the hp untouched.
        Car.HP(30f);
        Assert.Equal(20f, info.amor);
        Assert.Equal(hpMax, info.hpCurrent);
        // 80 damage: the 20 armor left absorbs 20 and the other 60 comes off the hp.
        Car.HP(80f);
        Assert.Equal(0f, info.amor);
        Assert.Equal(hpMax - 60f, info.hpCurrent);
        // Negative damage heals, capped at hpMax: hpMax - 60 + 100 ends at hpMax, not hpMax + 40.
        Car.HP(-100f);
        Assert.Equal(hpMax, info.hpCurrent);
        Assert.False(Car.stateParameterShip.isDie);
        // With no armor left, damage equal to hpMax takes the hp to 0 and sets isDie.
        Car.HP(hpMax);
        Assert.Equal(0f, info.hpCurrent);
        Assert.True(Car.stateParameterShip.isDie);
    }

    [Fact]
    public void PickedUpItemsStartTheirEffectAndEndAfterTheirTime()
    {
        StartRun();
        ItemVehicleController items = Car.itemVehicleController;
        float speed = Scene.gameSpeed;

        DropOnCar(IdItemInGame.ARMOR);
        Assert.Equal(items.amorItem, Car.infoParameterShip.amor);
        DropOnCar(IdItemInGame.BOOSTER);
        Assert.True(Car.stateParameterShip.isBoosting);
        DropOnCar(IdItemInGame.MAGNET);
        Assert.True(items.isMagnetItem);
        float hp = Car.infoParameterShip.hpCurrent;
        // While boosting, damage leaves the hp unchanged, and the armor too (the check below still
        // finds the full amorItem).
        Car.HP(10f);
        Assert.Equal(hp, Car.infoParameterShip.hpCurrent);
        Engine.Run(1f);
        Assert.True(Scene.gameSpeed > speed);

        // Together with the second already run, this passes the booster's time.
        Engine.Run(items.timeBoosterItem);
        Assert.False(Car.stateParameterShip.isBoosting);
        Engine.Run(2f);
        // Two seconds after the booster ends, the speed is back to its start value to two
        // decimals.
        Assert.Equal(speed, Scene.gameSpeed, 2);
        Assert.Equal(items.amorItem, Car.infoParameterShip.amor);
        Assert.True(items.isMagnetItem);
        // The total run time is now timeAmorItem + 3 s, past the armor's time. The magnet has also
        // ended by then.
        Engine.Run(items.timeAmorItem - items.timeBoosterItem);
        Assert.Equal(0f, Car.infoParameterShip.amor);
        Assert.False(items.isMagnetItem);
    }

    [Fact]
    public void GemsExpAndMissionItemsCountForTheResultAndMissionItemsStopAtTheTarget()
    {
        StartRun();
        DataPlayer player = DataController.instance.UserProfile.dataPlayer;
        player.currentIndexMission = 0;
        DropOnCar(IdItemInGame.GEM);
        DropOnCar(IdItemInGame.EXP);
        DropOnCar(IdItemInGame.MISSION_ITEM);
        Assert.Equal(1, ResultCollection.Instance.gem);
        Assert.Equal(1, ResultCollection.Instance.exp);
        Assert.Equal(1, ResultCollection.Instance.itemCollect);
        Assert.Equal(1, player.currentMissionAmountCollection);
        // With the mission amount set one short of its target, a further mission item leaves
        // itemCollect at 1.
        DataController.instance.UserProfile.UpdateCurrentMissionAmount(DataController.instance.GetAmountNeededMissionCollection() - 1);
        DropOnCar(IdItemInGame.MISSION_ITEM);
        Assert.Equal(1, ResultCollection.Instance.itemCollect);
    }

    [Fact]
    public void AShipBulletHitsAnEnemyAndGoesBackToThePool()
    {
        StartRun();
        Play("touch 540 600");
        Engine.Run(1f);
        AbsEnemyController enemy = Scene.listEnemyController.First();
        float hp = enemy.infoParameter.hp;
        UbhBullet bullet = Scene.poolManager.SpawnBullet(0);
        Assert.IsType<ShipBullet>(bullet);
        // Pool 0's stored count is taken after the spawn, so one more means this bullet went back.
        int stored = Scene.poolManager.dicPoolBullet[0].Count;
        bullet.damage = 1f;
        bullet.transform.position = enemy.transform.position;
        bullet.gameObject.SetActive(true);
        bullet.Init(Car);
        // Zero speed and angle keep the bullet on the enemy, so one engine step makes the hit.
        bullet.Shot(0f, 0f, false, null, 0f, false, 0f, 0f);
        Engine.Step();
        Assert.Equal(hp - 1f, enemy.infoParameter.hp);
        Assert.False(bullet.gameObject.activeSelf);
        Assert.Equal(stored + 1, Scene.poolManager.dicPoolBullet[0].Count);
    }

    [Fact]
    public void TheBossTakesNoDamageUntilItPlaysAndItsDeathWinsTheRun()
    {
        StartRun();
        bool won = false;
        // OnWin is hooked so the test can check that the win event fired only on the boss's death.
        Scene.evenGamePlayManager.OnWin += () => won = true;
        Scene.spawnEnemyController.SpawnBoss();
        // Steps up to 600 frames until the spawned boss appears.
        for (int i = 0; i < 600 && Scene.bossController == null; i++)
            Engine.Step();
        AbsBossController boss = (AbsBossController)Scene.bossController;
        float hpMax = boss.infoParameter.hpMax;
        // Full damage before the boss starts playing is ignored.
        boss.HP(hpMax);
        Assert.Equal(hpMax, boss.infoParameter.hp);
        Assert.False(boss.stateParameter.isDie);
        // One point of damage is applied each frame until the first one lands, within 1200 frames.
        for (int i = 0; i < 1200 && boss.infoParameter.hp == hpMax; i++)
        {
            Engine.Step();
            boss.HP(1f);
        }
        Assert.Equal(hpMax - 1f, boss.infoParameter.hp);
        Assert.False(won);
        // Once it plays, full damage kills it, records the defeat, wins the run and raises OnWin.
        boss.HP(hpMax);
        Assert.True(boss.stateParameter.isDie);
        Assert.True(ResultCollection.Instance.hasDefeatedBoss);
        Assert.True(Car.stateParameterShip.isWin);
        Assert.True(won);
    }
}
