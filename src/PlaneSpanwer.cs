/*
 * Spawns fever-mode plane enemies and hands each one a movement spline in turn. When a bonus level
 * starts, the fever data is loaded and a set of splines is instantiated once per fever type and
 * kept. Spawn maps the bonus level to an enemy id and gives out the active splines round-robin.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using DG.Tweening;
public class PlaneSpanwer : AbsSpawnEnemy
{
    protected static PlaneSpanwer instance = null;
    public static PlaneSpanwer Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new PlaneSpanwer();
            }
            return instance;
        }
    }
    public DataResourceFever dataTempestLevel;
    public List<Spline> listLineMove;
    List<Spline> listLineMoveFever1;
    List<Spline> listLineMoveFever2;
    int indexLineSpawn;
    public override void Init(ScenePlayController scenePlayController)
    {
        base.Init(scenePlayController);
        // Clearing the caches makes the next fever create new spline instances for this scene.
        listLineMoveFever1 = null;
        listLineMoveFever2 = null;

        // The splines are built only when a bonus level starts, so Spawn needs at least one such
        // event first to have listLineMove set.
        scenePlayController.evenGamePlayManager.OnStartBonusLevel += (idBonusLevel) =>
        {
            dataTempestLevel = DataController.instance.dataFever;
            InitSpline();

        };
    }
    public virtual void InitSpline()
    {
        // Every fever start begins the round-robin from the first spline again.
        indexLineSpawn = 0;
        IdBonusLevel bonusLevel = scenePlayController.shipController.infoParameterShip.bonusLevelCurrent;
        if (bonusLevel == IdBonusLevel.FEVER1)
        {
            if (listLineMoveFever1 == null)
            {
                // waveAppearConcurrency splines are cloned from the first entries of the prefab
                // list and kept for any later FEVER1 starts.
                listLineMoveFever1 = new List<Spline>(dataTempestLevel.waveAppearConcurrency);
                Spline lineMove;
                for (int i = 0; i < dataTempestLevel.waveAppearConcurrency; i++)
                {
                    lineMove = GameObject.Instantiate(dataTempestLevel.listLineMoveEnemyPlane[i]);
                    listLineMoveFever1.Add(lineMove);

                }

            }
            // For bonus levels other than FEVER1 and FEVER2, listLineMove keeps whatever set it
            // had before.
            listLineMove = listLineMoveFever1;
        }
        else if (bonusLevel == IdBonusLevel.FEVER2)
        {
            if (listLineMoveFever2 == null)
            {
                listLineMoveFever2 = new List<Spline>(dataTempestLevel.waveAppearConcurrency);
                Spline lineMove;
                for (int i = 0; i < dataTempestLevel.waveAppearConcurrency; i++)
                {
                    lineMove = GameObject.Instantiate(dataTempestLevel.listLineMoveEnemyPlane[i]);
                    listLineMoveFever2.Add(lineMove);
                }

            }
            listLineMove = listLineMoveFever2;
        }

    }
    public override AbsEnemyController Spawn()
    {
        IdBonusLevel bonusLevel = scenePlayController.shipController.infoParameterShip.bonusLevelCurrent;
        int idSpawn = (int)DataConfigInGame.CONVER_ID_BONUS_LEVEL_TO_ID_ENEMY[bonusLevel];
        AbsEnemyController absEnemyController = scenePlayController.poolManager.SpawnEnemy(idSpawn);
        // Round-robin: with 3 splines, spawns get 0, 1, 2, 0 and so on.
        absEnemyController.lineMove = listLineMove[indexLineSpawn++];
        if (indexLineSpawn == listLineMove.Count)
        {
            indexLineSpawn = 0;
        }
        return absEnemyController;
    }
}
