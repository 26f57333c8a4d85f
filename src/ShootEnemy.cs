/*
 * An enemy car with a gun. It drives like a normal enemy (the missile shooter by the missile state)
 * and aims its gun at the player's car each frame (HanderGunDirection sets m_AngleGun, which its
 * waves fire along). While it is on screen and above the car it fires a volley through its
 * weaponController as it comes on screen and then every timeReload seconds; the gun holds its
 * angle from the volley until half the reload has passed, then aims again.
 */
using UnityEngine;

public class ShootEnemy : AbsEnemyController
{
    [Header("Seconds between two volleys")]
    public float timeReload = 2f;

    private float timeCountShoot;

    /// <summary>
    /// The missile shooter (its data is a DataMissileEnemy) moves by the missile state, which locks on
    /// to the car's lane while it waits to come down.
    /// </summary>
    public override void InitConstant()
    {
        int idInArray = DataConfigInGame.HASH_ID_ENEMY_TO_FILE_CONFIG[id];
        if (!(ScenePlayController.instance.dataResource.listDataEnemies[idInArray] is DataMissileEnemy))
        {
            base.InitConstant();
            return;
        }
        stateController = mGameObj.AddComponent<StateMissileController>();
        stateController.enemyController = this;
        stateController.InitFisrt();
    }

    /// <summary>
    /// The waves read sceneController and dataEnemy when they are set up, so this follows the base
    /// Init.
    /// </summary>
    public override void Init(ScenePlayController sceneController, Vector3 posStart)
    {
        base.Init(sceneController, posStart);
        weaponController.InitBullet(this);
        timeCountShoot = timeReload;
        stateParameter.isShooting = false;
    }

    public override void UpdateState()
    {
        if (!isInit)
            return;
        base.UpdateState();
        // The move state may have taken the enemy off the road this frame.
        if (!isInit)
            return;
        HanderGunDirection();
        UpdateShoot();
    }

    private void UpdateShoot()
    {
        if (!CanShoot())
            return;
        timeCountShoot += Time.deltaTime;
        if (stateParameter.isShooting && timeCountShoot >= timeReload * 0.5f)
        {
            stateParameter.isShooting = false;
            canUpdateAngleGun = true;
        }
        if (timeCountShoot >= timeReload)
        {
            timeCountShoot = 0;
            Shoot();
        }
    }

    private bool CanShoot()
    {
        if (stateParameter.isDie)
            return false;
        if (sceneController.shipController.stateParameterShip.isDie)
            return false;
        float yEnemy = mTrans.position.y;
        return yEnemy < sceneController.cameraFollow.orthographicSize && yEnemy > sceneController.shipController.mtrans.position.y;
    }

    public override void Shoot()
    {
        HanderGunDirection();
        base.Shoot();
        stateParameter.isShooting = true;
        weaponController.Shoot();
    }
}
