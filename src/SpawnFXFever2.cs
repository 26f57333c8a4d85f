/*
 * Holds a two-second loop interval, a running timer and a middle spawn point.
 */
using UnityEngine;

public class SpawnFXFever2 : AbsDecorateController
{
    public static readonly float TIME_LOOP_SPAWN_FX = 2f;

    private float f_TempTime;

    [SerializeField]
    private Transform tranSpawnMid;
}
