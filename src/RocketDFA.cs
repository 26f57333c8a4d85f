/*
 * Real rocket of the DFA boss, launched from the bullet pool (id 13) by a RocketDFAFake shark once
 * its launch move ends (the launch sound is DFAWaveRockets'). It belongs to the boss on the road:
 * it takes the boss's bullet damage and speed, and flies straight down from the launch point (the
 * "RocketStraightDFA" skill) until it hits the player's car or leaves the screen.
 */
using UnityEngine;

public class RocketDFA : UbhBulletEnemy
{
    /// <summary>
    /// Straight down the screen, in the bullet plugin's degrees.
    /// </summary>
    private const float ANGLE_DOWN = 180f;

    public void InitShoot(InfoDFAWaveRocket info, Vector3 startPos)
    {
        AbsEnemyController boss = ScenePlayController.instance.bossController;
        Init(boss);
        damage = boss.infoParameter.damage;
        transform.position = startPos;
        Shot(boss.infoParameter.speedBullet, ANGLE_DOWN, false, null, 0f, false, 0f, 0f);
    }
}
