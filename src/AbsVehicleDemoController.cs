/*
 * Runs a player vehicle in a demo scene. Init loads the vehicle's shop data and sets the advance
 * gun to the demo gun set at level 15. It then sets up parameters, state, animation, UI and both
 * weapon controllers, and finally raises isInit. Every frame, UpdateFrame calls Shoot and the
 * gun-shoot animation without any condition, and calls ShootAdvance only while the cooldown and
 * duration cycle in CanShootAdvance returns true.
 */
using UnityEngine;
using Spine.Unity;

public class AbsVehicleDemoController : AbsVehicleController
{
    [SerializeField] private SkeletonAnimation animVehicle;
    public IndexGunSet idGunDemo;

    public void Init()
    {
        int idVehicleHash = DataConfig.HASH_ID_VEHICLE[id];
        ShopDataVehicle shopDataVehicle = DataController.instance.dataInput.GetShopDataVehicle(idVehicleHash);
        infoParameterShip.Init(this, shopDataVehicle);

        //demo
        infoParameterShip.levelAdvanceGun = 15;
        // InitParameterGun runs after both demo assignments, so it sees level 15 and idGunDemo
        // rather than whatever values infoParameterShip.Init produced.
        infoParameterShip.idGunAdvance = idGunDemo;
        infoParameterShip.InitParameterGun();

        stateParameterShip.Init(this);
        publicInfo.Init(this);

        InitAni();
        vehicleUI.Init(this);

        weaponController.InitBullet(this);
        weaponAdvanceController.InitBullet(this);

        // posTarget takes the vehicle's current height, so the vehicle starts at the height where
        // it was placed.
        posTarget.y = mtrans.position.y;

        posStartTouch = Vector3.zero;
        // isInit gates UpdateFrame, so every frame before this point returns early without
        // shooting.
        isInit = true;
    }

    public void InitAni()
    {
        int idvehicleHash = DataConfig.HASH_ID_VEHICLE[id];
        int currentSkinVehicle = DataController.instance.UserProfile.GetDataVehicle(id).currentSkin;
        animVehicle.skeletonDataAsset = DataController.instance.dataResource.listCarPlayAnim[idvehicleHash];
        // The data asset and skin must both be set before Initialize(true) rebuilds the skeleton,
        // or the rebuild would use the previous asset or skin.
        animVehicle.initialSkinName = StringHelper.CAR_SKIN_NAME[currentSkinVehicle];
        animVehicle.Initialize(true);
    }

    private void Update()
    {
        UpdateFrame();
    }

    public override void UpdateFrame()
    {
        if (!isInit)
            return;

        Shoot();
        SetUpAnimationGunShoot(true);


        if (CanShootAdvance())
        {
            ShootAdvance();
        }
    }

    public override bool CanShootAdvance()
    {
        bool canShoot = false;
        // For example, with a cooldown of 3 and a duration of 2, this returns false for about 3
        // seconds, then true for about 2 seconds while tempDuration grows. Both timers then reset
        // and the cycle starts again.
        tempCoolDown += Time.deltaTime;
        if (tempCoolDown >= infoParameterShip.advanceCoolDown)
        {
            canShoot = true;
            tempDuration += Time.deltaTime;
            // On the frame that the duration is reached, both timers reset and this returns false.
            if (tempDuration >= infoParameterShip.advanceDuration)
            {
                tempCoolDown = 0;
                tempDuration = 0;
                canShoot = false;
            }
        }

        return canShoot;
    }
}
