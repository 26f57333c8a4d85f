// The bosses of the later levels: the Helios with its drones and the pattern bosses
// (AbsBossHController), each met on the level reached by boss wins, spawned as its score would
// spawn it, with the car steering under it.
using System.Linq;
using UnityEngine;
using Xunit;

public class RunBossTests : RunTest
{
    // A profile past levelBoss boss wins, on the road of the next level, facing its boss.
    AbsBossController MeetBoss(int levelBoss)
    {
        // Turns the tutorial off and starts the profile; each UpdateLevelBoss counts one boss win,
        // so MeetBoss(2) meets the third boss.
        MainMenuTutorialManager.IsFirstTimeTutorial = false;
        Player.Start();
        for (int i = 0; i < levelBoss; i++)
            DataController.instance.UserProfile.UpdateLevelBoss();
        DataController.instance.GoToNextScene();
        // Five seconds into the run a touch starts the car; the boss is then spawned directly and
        // given up to 600 steps to appear, the cast giving null if it never does.
        Engine.Run(5f);
        Play("touch 540 600");
        Scene.spawnEnemyController.SpawnBoss();
        for (int i = 0; i < 600 && Scene.bossController == null; i++)
            Engine.Step();
        return (AbsBossController)Scene.bossController;
    }

    [Fact]
    public void TheThirdBossBringsTwoShootingDronesTiedByBoltsThatFallWithIt()
    {
        BossHelios boss = Assert.IsType<BossHelios>(MeetBoss(2));
        // Each lightning bolt joins the boss to a drone: the first starts at the boss's first
        // drone point, the second ends at the right drone's point.
        Assert.Same(boss.posConnectDrone1, boss.lightningBoltScript1.StartObject);
        Assert.Same(boss.droneRightSpawn.posConnectMainBoss, boss.lightningBoltScript2.EndObject);
        float hp = Car.infoParameterShip.hpCurrent;
        // Up to 300 steps under the left drone, clamped to x between -2.2 and 2.2, until the car
        // loses hp.
        for (int i = 0; i < 300 && Car.infoParameterShip.hpCurrent == hp; i++)
            SteerAndWait(() => Mathf.Clamp(boss.droneLeftSpawn.transform.position.x, -2.2f, 2.2f));
        Assert.True(Car.infoParameterShip.hpCurrent < hp);
        Assert.Contains(Object.FindObjectsOfType<UbhBulletEnemy>(), b => b.name.StartsWith("Bullet_Drone_Boss"));
        // The left drone holds within 0.5 of its post while it fires.
        Assert.InRange(boss.droneLeftSpawn.transform.position.x, boss.posDroneLeft.position.x - 0.5f, boss.posDroneLeft.position.x + 0.5f);
        // HP deals damage: a hit of hpMax kills the boss, and the left drone and the second bolt
        // go down with it.
        boss.HP(boss.infoParameter.hpMax);
        Assert.False(boss.droneLeftSpawn.gameObject.activeSelf);
        Assert.False(boss.lightningBoltScript2.gameObject.activeSelf);
    }

    [Fact]
    public void TheFourthBossIsTheDfaWhoseShieldRisesAtPattern3WhoseGunsAndRocketsHitTheCarAndWhoseDeathWins()
    {
        BossDFA boss = Assert.IsType<BossDFA>(MeetBoss(3));
        for (int i = 0; i < 600 && !boss.isCanRunAttack; i++)
            Engine.Step();
        float x = boss.transform.position.x;
        // HP subtracts its argument: with an hpMax of 1000, 350 leaves 650 and the shield rises;
        // the next 100 is blocked, so 650 remains.
        boss.HP(boss.infoParameter.hpMax * 0.35f);
        Engine.Step();
        Assert.True(boss.fxShield.activeSelf && boss.mColliderShield.enabled);
        boss.HP(100f);
        Assert.Equal(boss.infoParameter.hpMax * 0.65f, boss.infoParameter.hp);
        for (int i = 0; i < 100 && boss.typePattern == TypePattern.Pattern1; i++)
            Play("wait 0.1");
        Assert.Equal(TypePattern.Pattern3, boss.typePattern);
        // Under the boss until a rocket has hit the car.
        float hp = Car.infoParameterShip.hpCurrent, hpAtRocket = 0f;
        for (int i = 0; i < 300 && (hpAtRocket == 0f || Car.infoParameterShip.hpCurrent == hpAtRocket); i++)
        {
            SteerAndWait(() => Mathf.Clamp(boss.transform.position.x, -2.2f, 2.2f));
            if (hpAtRocket == 0f && Object.FindObjectsOfType<RocketDFA>().Length > 0)
                hpAtRocket = Car.infoParameterShip.hpCurrent;
        }
        Assert.True(hpAtRocket < hp);
        Assert.True(Car.infoParameterShip.hpCurrent < hpAtRocket);
        Assert.NotEqual(x, boss.transform.position.x);
        // Dodging until the shield drops lets the final hit land.
        for (int i = 0; i < 100 && boss.fxShield.activeSelf; i++)
            SteerAndWait(Dodge);
        boss.HP(boss.infoParameter.hpMax);
        Assert.True(Car.stateParameterShip.isWin);
        Assert.DoesNotContain("Exception:", log.ToString());
    }

    [Fact]
    public void TheFifthBossMovesRainsLaneRocketsChangesPatternByHpAndWinsTheRunByDying()
    {
        BossHeliosH boss = Assert.IsType<BossHeliosH>(MeetBoss(4));
        for (int i = 0; i < 600 && !boss.isCanRunAttack; i++)
            Engine.Step();
        float x = boss.transform.position.x;
        float hp = Car.infoParameterShip.hpCurrent;
        WarningMissileBoss warning = null;
        for (int i = 0; i < 300 && Car.infoParameterShip.hpCurrent == hp; i++)
        {
            // The last warning seen is kept while none is on screen; before the first one the
            // steering value is null.
            warning = Object.FindObjectsOfType<WarningMissileBoss>().FirstOrDefault() ?? warning;
            SteerAndWait(() => warning == null ? (float?)null : warning.transform.position.x);
        }
        Assert.True(Car.infoParameterShip.hpCurrent < hp);
        // The hit came where the warning stood, within 0.55 of its x.
        Assert.InRange(Car.transform.position.x, warning.transform.position.x - 0.55f, warning.transform.position.x + 0.55f);
        Assert.NotEqual(x, boss.transform.position.x);
        Assert.Equal(TypePattern.Pattern1, boss.typePattern);
        // Damage of hp minus 40% of hpMax leaves 40% of hpMax: with hpMax 1000 and hp 900, 500 is
        // dealt, leaving 400, and the pattern turns to Pattern2.
        boss.HP(boss.infoParameter.hp - boss.infoParameter.hpMax * 0.4f);
        for (int i = 0; i < 50 && boss.typePattern == TypePattern.Pattern1; i++)
            Play("wait 0.1");
        Assert.Equal(TypePattern.Pattern2, boss.typePattern);
        boss.HP(boss.infoParameter.hpMax);
        Assert.True(Car.stateParameterShip.isWin);
        Assert.DoesNotContain("Exception:", log.ToString());
    }

    [Fact]
    public void TheFifthBossRocketsHitTheCarLeftAtTheCentreOfTheMiddleLane()
    {
        BossHeliosH boss = Assert.IsType<BossHeliosH>(MeetBoss(4));
        for (int i = 0; i < 600 && !boss.isCanRunAttack; i++)
            Engine.Step();
        // The second pattern's rockets fall on the middle lane too.
        boss.HP(boss.infoParameter.hpMax * 0.6f);
        float hp = Car.infoParameterShip.hpCurrent;
        for (int i = 0; i < 100 && Car.infoParameterShip.hpCurrent == hp; i++)
            Play("wait 0.1");
        Assert.Equal(0f, Car.transform.position.x);
        Assert.True(Car.infoParameterShip.hpCurrent < hp);
    }
}
