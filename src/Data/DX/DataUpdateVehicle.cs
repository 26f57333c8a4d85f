/*
 * Holds per-gun-set upgrade tables in a serialized asset: each IndexGunSet key maps to a list of
 * DataUpdate rows, one per level. Every getter looks up the key and then indexes the list by level
 * to return one field of that row. A missing key throws KeyNotFoundException, and a level outside
 * the list throws ArgumentOutOfRangeException. After loading, the dictionary is rebuilt with
 * GunSetEnumComparer, so later lookups compare keys through that comparer.
 */
using UnityEngine;
using System.Collections.Generic;
using Sirenix.OdinInspector;
namespace Data.DX
{
    public class DataUpdateVehicle : SerializedScriptableObject
    {
        /// <summary>
        /// The list index is the level, so level 0 reads the first row; levels must run from 0 to
        /// Count - 1.
        /// </summary>
        public Dictionary<IndexGunSet, List<DataUpdate>> dataUpdates;

        public float GetMainDamage(IndexGunSet idGunAdvance, int levelGunAdvance)
        {
            return dataUpdates[idGunAdvance][levelGunAdvance].mainDamage;
        }
        public int GetMainBulletCount(IndexGunSet idGunAdvance, int levelGunAdvance)
        {
            return dataUpdates[idGunAdvance][levelGunAdvance].mainBulletCount;
        }

        public float GetMainAdvanceDamage(IndexGunSet idGunAdvance, int levelGunAdvance)
        {
            return dataUpdates[idGunAdvance][levelGunAdvance].mainAdvanceDamage;
        }
        public int GetMainAdavanceBulletCount(IndexGunSet idGunAdvance, int levelGunAdvance)
        {
            return dataUpdates[idGunAdvance][levelGunAdvance].mainAdavanceBulletCount;
        }
        public float GetSideDamage(IndexGunSet idGunAdvance, int levelGunAdvance)
        {
            return dataUpdates[idGunAdvance][levelGunAdvance].sideDamage;
        }
        public int GetSideBulletCount(IndexGunSet idGunAdvance, int levelGunAdvance)
        {
            return dataUpdates[idGunAdvance][levelGunAdvance].sideBulletCount;
        }
        public float GetSideBulletAngle(IndexGunSet idGunAdvance, int levelGunAdvance)
        {
            return dataUpdates[idGunAdvance][levelGunAdvance].sideBulletAngle;
        }
        public float GetFireRateNormal(IndexGunSet idGunAdvance, int levelGunAdvance)
        {
            return dataUpdates[idGunAdvance][levelGunAdvance].fireRateNormal;
        }
        public float GetFireRateAdvance(IndexGunSet idGunAdvance, int levelGunAdvance)
        {
            return dataUpdates[idGunAdvance][levelGunAdvance].fireRateAdvance;
        }

        public float GetAdvanceDuration(IndexGunSet idGunAdvance, int levelGunAdvance)
        {
            return dataUpdates[idGunAdvance][levelGunAdvance].advanceDuration;
        }

        public float GetAdvanceCoolDown(IndexGunSet idGunAdvance, int levelGunAdvance)
        {
            return dataUpdates[idGunAdvance][levelGunAdvance].advanceCoolDown;
        }

        public float GetHp(IndexGunSet idGunAdvance, int levelGunAdvance)
        {
            return dataUpdates[idGunAdvance][levelGunAdvance].hp;
        }

        /// <summary>
        /// Returns the row's idBullet field as the weapon id.
        /// </summary>
        public IdWeapon GetIdWeapon(IndexGunSet idGunAdvance, int levelGunAdvance)
        {
            return dataUpdates[idGunAdvance][levelGunAdvance].idBullet;
        }

        /// <summary>
        /// Reads speedBullet, the normal-fire bullet speed; GetSpeedBulletAdvance reads
        /// speedAdvanceBullet.
        /// </summary>
        public float GetSpeedBulletNormal(IndexGunSet idGunAdvance, int levelGunAdvance)
        {
            return dataUpdates[idGunAdvance][levelGunAdvance].speedBullet;
        }

        public float GetSpeedBulletAdvance(IndexGunSet idGunAdvance, int levelGunAdvance)
        {
            return dataUpdates[idGunAdvance][levelGunAdvance].speedAdvanceBullet;
        }

        protected override void OnAfterDeserialize()
        {
            // The Dictionary copy constructor throws ArgumentNullException if dataUpdates is null
            // and ArgumentException if two keys are equal under GunSetEnumComparer.
            Dictionary<IndexGunSet, List<DataUpdate>> nonSerializedDic = new Dictionary<IndexGunSet, List<DataUpdate>>(dataUpdates,new GunSetEnumComparer());
            dataUpdates = nonSerializedDic;
        }
    }

    /// <summary>
    /// One level's stats for a gun set, read field by field by the DataUpdateVehicle getters.
    /// </summary>
    public class DataUpdate
    {
        [Header("Main Gun Data")]
        public float mainDamage;

        public int mainBulletCount;

        [Header("Main Gun Advance Data")]
        public float mainAdvanceDamage;

        public int mainAdavanceBulletCount;

        [Header("Side Gun Data")]
        public float sideDamage;

        public int sideBulletCount;
        public float sideBulletAngle; // goc ban

        [Header("FireRate and CoolDown")]
        public float fireRateNormal;

        public float fireRateAdvance;

        public float advanceDuration;

        public float advanceCoolDown;

        [Header("Other")]
        public IdWeapon idBullet;

        /// <summary>
        /// Stored as int, so GetHp hands it back as a float with no fractional part.
        /// </summary>
        public int hp;

        [Header("Speed Bullet of gun")]
        public float speedBullet;

        public float speedAdvanceBullet;

    }
}
