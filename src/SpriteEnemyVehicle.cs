/*
 * Value of DataResource.spriteEnemys: an enemy's car sprite for each player vehicle, indexed by
 * DataConfig.HASH_ID_VEHICLE of the vehicle the player drives.
 */
using System;
using UnityEngine;

[Serializable]
public class SpriteEnemyVehicle
{
    public Sprite[] spriteVehicle;
}
