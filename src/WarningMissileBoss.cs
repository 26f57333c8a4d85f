/*
 * A lane warning for a boss missile. SetUpParameter must be called before Init, which shows the
 * warning sprite and starts a countdown of timeDelayExplosion. When the countdown ends, it spawns
 * an explosion effect in the lane and hides the sprite. If the ship's x lies within half a lane
 * width of the lane centre, it damages the ship and shakes the camera, then deactivates itself.
 */
using System.Collections;
using UnityEngine;
using static VSCFG;

public class WarningMissileBoss : AbsObjectController
{
    [SerializeField]
    SpriteRenderer spriteWarning;

    private Lane laneSpawnWarning;
    private float timeDelayExplosion;
    private float damageRocket;
    [HideInInspector]
    public DataEnemy dataEnemy;
    private AbsVehicleController shipController;
    private float widthLane;
    private LaneRacingController laneRacingController;
    public override void Init(Vector3 posStart)
    {
        base.Init(posStart);
        shipController = scenePlayController.shipController;
        laneRacingController = scenePlayController.laneRacingController;
        spriteWarning.enabled = true;
        // The lane width is read once here and used for the hit test when the countdown ends.
        widthLane = laneRacingController.GetWidthLane();
        StartCoroutine(IExplosionRocket(timeDelayExplosion));
    }

    public virtual void SetUpParameter(Lane laneSpawnWarning, float timeDelayExplosion, float damageRocket, DataEnemy dataEnemy)
    {
        this.laneSpawnWarning = laneSpawnWarning;
        this.timeDelayExplosion = timeDelayExplosion;
        this.damageRocket = damageRocket;
        this.dataEnemy = dataEnemy;
    }

    private IEnumerator IExplosionRocket(float timeDelay)
    {
        yield return CoroutineUtil.WaitForRealSeconds(timeDelay);

        var effectExplode = scenePlayController.poolManager.SpawnGameObj(11);
        scenePlayController.listObjectController.Add(effectExplode.GetComponent<AbsObjectController>());
        Vector2 posEffectExplode;
        // The blast uses the lane centre's x but the warning's own y.
        posEffectExplode.x = laneRacingController.GetPosLane(laneSpawnWarning).x;
        posEffectExplode.y = mTrans.position.y;
        effectExplode.GetComponent<PS_Enemy>().Init(posEffectExplode, dataEnemy);
        effectExplode.SetActive(true);

        spriteWarning.enabled = false;
        float xPosShip = shipController.mtrans.position.x;
        float xPosLane = laneRacingController.GetPosLane(laneSpawnWarning).x;
        // The hit test uses x only. With a lane centre of 2 and a width of 1.6, a ship whose x is
        // strictly between 1.2 and 2.8 is hit.
        if ((xPosLane <= xPosShip && xPosLane + widthLane * 0.5f > xPosShip) ||
            (xPosLane > xPosShip && xPosLane - widthLane * 0.5f < xPosShip))
        {
            AudioAssistant.Shot("boss2_explode");
            shipController.HP(damageRocket, true);
            // The shake uses the first preset of the camera shake singleton.
            Com.LuisPedroFonseca.ProCamera2D.ShakePreset shake = Com.LuisPedroFonseca.ProCamera2D.ProCamera2DShake.Instance.ShakePresets[0];
            Com.LuisPedroFonseca.ProCamera2D.ProCamera2DShake.Instance.Shake(shake);
        }

        gameObject.SetActive(false);
    }
}
