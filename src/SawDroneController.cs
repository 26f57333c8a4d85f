/*
 * Drone that circles the ship at Radius while spinning its item each frame. It destroys any Enemy
 * or Trap it touches and shakes the camera with the first shake preset.
 */
using Com.LuisPedroFonseca.ProCamera2D;
using UnityEngine;

public class SawDroneController : BaseDroneController
{
    private Transform shipTrans;
    private float angle;
    public float RotateSpeed = 6f;
    public float Radius = 1.6f;

    private Vector2 v2TempPositionDrone;
    private Vector2 offSet;
    [SerializeField] private RotateItem itemRotate;

    public override void Init(ScenePlayController scenePlayController, int levelBullet, int index, ShopDataDrone dataDrone)
    {
        base.Init(scenePlayController, levelBullet, index, dataDrone);
        shipTrans = scenePlayController.shipController.mtrans;
        itemRotate.Init();
    }

    public override void UpdateFrame()
    {
        base.UpdateFrame();
        itemRotate.Rotate();
    }

    /// <summary>
    /// Sine on x and cosine on y put angle 0 straight above the ship and move clockwise, so angle
    /// π/2 sits 1.6 to the right. At 6 rad/s one lap takes about 1.05 s.
    /// </summary>
    protected override void MoveToPlayer()
    {
       
        angle += RotateSpeed * Time.deltaTime;
        v2TempPositionDrone = shipTrans.position;
        v2TempPositionDrone.x += Mathf.Sin(angle) * Radius;
        v2TempPositionDrone.y += Mathf.Cos(angle) * Radius;
        transform.position = v2TempPositionDrone;
    }

    public override void ResetPosition(int index)
    {
        base.ResetPosition(index); 
        // Index 0 starts above the ship and index 1 below it; even indices share the top spot and
        // odd ones share the bottom.
        angle = Mathf.PI * index;

    }

    
    public override void OnTriggerEnter2D(Collider2D collision)
    { 
        if (collision.gameObject.CompareTag("Enemy") || collision.gameObject.CompareTag("Trap"))
        {
            OnColliderEnemy(collision);
        }
    }

    public override void OnColliderEnemy(Collider2D collision)
    {
        collision.GetComponent<AbsEnemyController>().HP(ConfigInGame.HP_MAX_TO_DESTROY_ENEMY_IMMEDIATELY, true);
    
            ProCamera2DShake.Instance.Shake(ProCamera2DShake.Instance.ShakePresets[0]);
    
    
    }
    
}
