using UnityEngine;

public class FreezeDroneController : BaseDroneController
{
    private enum SPEED_DIRECTION
    {
        INCREASE,
        DECREASE
    }

    [SerializeField] private RotateItem rotateItem;
    private SPEED_DIRECTION speedDirection;
    public const float timeStepUpdate = 0.01f;
    private float speedLimit; //toc do toi thieu
    private float counterToStartIncreaseSpeed; //thoi gian thuc hien rut ngan

    private GameObject goFreezeDrone;
    private FxDroneFreeze fxDroneFreeze;
    private float alphaBgFx;


    public override void InitConstant(int id, ObjectPoolManager pool)
    {
        base.InitConstant(id, pool);
        rotateItem.Init();
        speedLimit = DataController.instance.dataInput.speedWithDroneFreeze;
    }

    public override void Init(ScenePlayController scenePlayController, int levelBullet, int index,
        ShopDataDrone dataDrone)
    {
        base.Init(scenePlayController, levelBullet, index, dataDrone);
        scenePlayController.evenGamePlayManager.OnDroneFreezeChangeSpeed.Invoke(
            1.2f); //toc do bu tru de luc freeze xong toc do vua khi bat dau

        speedDirection = SPEED_DIRECTION.DECREASE;

        //tong thoi gian die cuoi cung cua drone
        var timeToSlowest =
            (1 - speedLimit) / timeStepUpdate * 0.02f; //so khung hinh thuc hien de dien toi toc do thap nhat
        inforParameterDrone.timeToDie += 2 * timeToSlowest; // cong them 2 khoag thoi gian
        counterToStartIncreaseSpeed =
            inforParameterDrone.timeToDie - timeToSlowest; //thoi gian ket thuc : tong thoi gian die - thoi gian o che do ban dau (khoi dong giai doan)
        counterToDie = inforParameterDrone.timeToDie;
        goFreezeDrone = scenePlayController.poolManager.SpawnGameObj((int)InGameGameObjEnum.fx_drone_freeze);
        scenePlayController.listObjectController.Add(goFreezeDrone.GetComponent<AbsObjectController>());

        fxDroneFreeze = goFreezeDrone.GetComponent<FxDroneFreeze>();
        fxDroneFreeze.Init(Vector3.zero);
        goFreezeDrone.SetActive(true);
        InitAllEffectEnemy();
        scenePlayController.shipController.stateParameterShip.isBoostingFreeze = true;
        AudioAssistant.Shot("drone_freeze");
    }

    private void InitAllEffectEnemy()
    {
        for (int i = 0; i < scenePlayController.listEnemyController.Count; i++)
        {
            scenePlayController.listEnemyController[i].AddEffectDroneFreeze();
        }
    }

    public override void UpdateFrame()
    {
        base.UpdateFrame();
        rotateItem.Rotate();
        UpdateSpeedGameWithDrone();
    }

    protected void UpdateSpeedGameWithDrone()
    {
        switch (speedDirection)
        {
            case SPEED_DIRECTION.DECREASE:
                if (scenePlayController.gameSpeedWithFreezeDrone > speedLimit)
                {
                    scenePlayController.gameSpeedWithFreezeDrone -= timeStepUpdate;
                }

                break;
            case SPEED_DIRECTION.INCREASE:
                if (scenePlayController.gameSpeedWithFreezeDrone < 1)
                {
                    scenePlayController.gameSpeedWithFreezeDrone += timeStepUpdate;
                }

                break;
        }
    }

    protected override void UpdateDestroy()
    {
        base.UpdateDestroy();
        counterToStartIncreaseSpeed -= Time.deltaTime;
        if (counterToStartIncreaseSpeed <= 0)
        {
            speedDirection = SPEED_DIRECTION.INCREASE;
        }
    }

    public override void Die()
    {
        base.Die();
        scenePlayController.shipController.stateParameterShip.isBoostingFreeze = false;
        scenePlayController.gameSpeedWithFreezeDrone = 1;
        goFreezeDrone.SetActive(false);
        scenePlayController.evenGamePlayManager.OnDroneFreezeChangeSpeed.Invoke(0.83f); //set lai toc do cho hoi bth
        for (int i = 0; i < scenePlayController.listEnemyController.Count; i++)
        {
            scenePlayController.listEnemyController[i].RemoveEffectDroneFreeze();
        }
    }
}
