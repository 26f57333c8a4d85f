/*
 * Per-spawn enemy flags for death, game end, path end, shooting, sound and leaving the camera,
 * reset through Init on each spawn.
 */
using UnityEngine;

public class StateParameterEnemy
{
    public bool isDie;
    public bool isEndGame;
    public bool isFinishMoveToPath;
    public bool isShooting;
    public bool playedSound;
    public bool outedCamera;



    /// <summary>
    /// Clears every flag except isShooting, which keeps its last value across spawns.
    /// </summary>
    public void Init(AbsEnemyController enemyController)
    {
        isDie = false;
        isEndGame = false;
        isFinishMoveToPath = false;
        playedSound = false;
        outedCamera = false;

    }

}
