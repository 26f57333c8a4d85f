/*
 * The ship's numbers for one run. Init reads the car's upgrade levels from the profile (the car's
 * VehicleInventory) and its shop data, then InitParameterGun looks every gun value up in
 * DataUpdateVehicle for the car's gun set (idGunAdvance) at the level of that gun: main gun values
 * at the machine-gun level, side gun values at the extra-gun level, advance values at levelAdvanceGun
 * and hp at the armor level. DoHP takes damage through the armor (the shield) first.
 */
using Data.DX;
using UnityEngine;

public class InfoParameterVehicle
{
    public float hpCurrent;
    public float hpMax;
    public float amor;
    public float amorMax;

    public float fireRateNormal;
    public float damageMainGun;
    public float damageSideGun;
    public float angleSideGun;
    public float speedBullet;

    public float advanceCoolDown;
    public float advanceDuration;
    public float advanceFireRate;
    public float advanceMainGunDamage;
    public int advanceMainGunCount;
    public float speedAdvanceBullet;

    public float factorPointDestroyEnemy;
    public float factorPointDistance;

    public IdBonusLevel bonusLevelCurrent;
    public IndexGunSet idGunAdvance;
    public int levelAdvanceGun;

    /// <summary>
    /// Levels added to the main and side guns while power-ups are active (ItemVehicleController).
    /// </summary>
    public int levelPowerUp;

    private AbsVehicleController vehicleController;
    private DataUpdateVehicle dataUpdateVehicle;
    private int levelMachineGun;
    private int levelExtraGun;
    private int levelAmor;
    private int mainBulletCount;
    private int sideBulletCount;
    private IdWeapon idBulletMain;
    private IdWeapon idBulletSide;

    public bool IsHpBelow50Percent
    {
        get
        {
            return hpCurrent < hpMax * 0.5f;
        }
    }

    /// <summary>
    /// A car the profile does not own (a garage demo) takes the levels a newly bought car has.
    /// </summary>
    public void Init(AbsVehicleController vehicleController, ShopDataVehicle shopDataVehicle)
    {
        this.vehicleController = vehicleController;
        dataUpdateVehicle = DataController.instance.dataInput.dataUpdateVehicle;

        VehicleInventory inventory = DataController.instance.UserProfile.GetDataVehicle(vehicleController.id);
        if (inventory != null)
        {
            idGunAdvance = inventory.indexGunAdvance;
            levelMachineGun = inventory.levelMachineGun;
            levelExtraGun = inventory.levelExtraGun;
            levelAdvanceGun = inventory.levelAdvanceGun;
            levelAmor = inventory.levelAmor;
        }
        else
        {
            idGunAdvance = IndexGunSet.RAPID;
            levelMachineGun = 1;
            levelExtraGun = 0;
            levelAdvanceGun = 0;
            levelAmor = 1;
        }

        factorPointDestroyEnemy = shopDataVehicle.factorPointDestroyEnemy;
        factorPointDistance = shopDataVehicle.factorPointDistance;

        amor = 0f;
        amorMax = 0f;
        levelPowerUp = 0;
        InitParameterGun();
        hpCurrent = hpMax;
    }

    /// <summary>
    /// Looks the values up again, after idGunAdvance, levelAdvanceGun or levelPowerUp changed.
    /// </summary>
    public void InitParameterGun()
    {
        IndexGunSet set = idGunAdvance;
        int levelMain = GetLevel(set, levelMachineGun + levelPowerUp);
        // A locked side gun (level 0) stays locked under a power-up.
        int levelSide = GetLevel(set, levelExtraGun > 0 ? levelExtraGun + levelPowerUp : 0);
        int levelAdvance = GetLevel(set, levelAdvanceGun);

        damageMainGun = dataUpdateVehicle.GetMainDamage(set, levelMain);
        mainBulletCount = dataUpdateVehicle.GetMainBulletCount(set, levelMain);
        idBulletMain = dataUpdateVehicle.GetIdWeapon(set, levelMain);
        fireRateNormal = dataUpdateVehicle.GetFireRateNormal(set, levelMain);
        speedBullet = dataUpdateVehicle.GetSpeedBulletNormal(set, levelMain);

        damageSideGun = dataUpdateVehicle.GetSideDamage(set, levelSide);
        sideBulletCount = dataUpdateVehicle.GetSideBulletCount(set, levelSide);
        angleSideGun = dataUpdateVehicle.GetSideBulletAngle(set, levelSide);
        idBulletSide = dataUpdateVehicle.GetIdWeapon(set, levelSide);

        advanceMainGunDamage = dataUpdateVehicle.GetMainAdvanceDamage(set, levelAdvance);
        advanceMainGunCount = dataUpdateVehicle.GetMainAdavanceBulletCount(set, levelAdvance);
        advanceFireRate = dataUpdateVehicle.GetFireRateAdvance(set, levelAdvance);
        advanceDuration = dataUpdateVehicle.GetAdvanceDuration(set, levelAdvance);
        advanceCoolDown = dataUpdateVehicle.GetAdvanceCoolDown(set, levelAdvance);
        speedAdvanceBullet = dataUpdateVehicle.GetSpeedBulletAdvance(set, levelAdvance);

        hpMax = dataUpdateVehicle.GetHp(set, GetLevel(set, levelAmor));
    }

    /// <summary>
    /// A level past the end of the gun set's table uses its last row.
    /// </summary>
    private int GetLevel(IndexGunSet set, int level)
    {
        int count = dataUpdateVehicle.dataUpdates[set].Count;
        return Mathf.Clamp(level, 0, count - 1);
    }

    /// <summary>
    /// Positive damage empties the armor before the hp; a negative value (a repair) adds hp.
    /// Example: armor 50 and damage 80 leave armor 0 and take 30 hp.
    /// </summary>
    public void DoHP(float damage)
    {
        if (damage > 0f && amor > 0f)
        {
            float absorbed = Mathf.Min(amor, damage);
            amor -= absorbed;
            damage -= absorbed;
        }
        hpCurrent -= damage;
    }

    public IdWeapon GetBulletId(ParameterVehicle parameter)
    {
        return parameter == ParameterVehicle.SUB_GUN ? idBulletSide : idBulletMain;
    }

    public IdWeapon GetBulletId(WeaponType weaponType)
    {
        return weaponType == WeaponType.SUB ? idBulletSide : idBulletMain;
    }

    public int GetNumberBullet(ParameterVehicle parameter)
    {
        return parameter == ParameterVehicle.SUB_GUN ? sideBulletCount : mainBulletCount;
    }

    /// <summary>
    /// By the index of a wave in the ship's normal weapon: 0 is the main gun, 1 and 2 the left and
    /// right side guns, and any later wave (the tempest guns) fires from each of its muzzles.
    /// </summary>
    public int GetNumberBullet(int index)
    {
        if (index == 0)
        {
            return GetNumberBullet(ParameterVehicle.MAIN_GUN);
        }
        if (index <= 2)
        {
            return GetNumberBullet(ParameterVehicle.SUB_GUN);
        }
        return vehicleController.publicInfo.GetListPosBullet(index).Count;
    }
}
