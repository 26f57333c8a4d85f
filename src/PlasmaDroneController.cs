/*
 * Continuous beam drone: each Shoot casts a ray from the first attack point toward the second and
 * draws the LineRenderer to the hit point or to the second point. It also moves a hit effect onto
 * the target. Damage depends on contact time, which builds up per enemy and pays out full damage
 * every distTimeShoot, with a partial payout when the beam leaves.
 */
using UnityEngine;
public class PlasmaDroneController : BaseDroneController
{ 
    
    
    private float tempTimeCount;
    
    
    RaycastHit2D raycastHit;
    
    
    protected Transform startPoint;
    
    
    Transform endPosition;

    
    Vector3 direction;
    
    public LayerMask plasaLayer;
    
    
    LineRenderer plasmaLine;
    
    public GameObject effectHit;
    
    
    
    /// <summary>
    /// Seconds of beam contact on hitEnemy that have not yet been turned into damage.
    /// </summary>
    private float tempTimeEnemyHpMinus = 0;
    
    private GameObject hitEnemy;
    public override void InitConstant(int id, ObjectPoolManager pool)
    {
        base.InitConstant(id, pool);
        
        startPoint = publicInfor.listTransPointAttack[0];
        endPosition = publicInfor.listTransPointAttack[1];
        plasmaLine = GetComponent<LineRenderer>();
    }

    public override void UpdateFrame()
    {
        base.UpdateFrame();
    }

    public override void Shoot()
    {
        DrawPlasma();
    }
    
    void DrawPlasma()
    {
        direction = endPosition.position - startPoint.position;
        // The ray is 10 units long whatever the distance to endPosition, and only colliders on
        // plasaLayer count.
        RaycastHit2D hit = Physics2D.Raycast(startPoint.position, direction, 10, plasaLayer);

        if (hit.collider != null)
        {
            // A new target resets the counter, so contact time built up on the previous target is
            // dropped without dealing damage.
            if (hitEnemy != hit.collider.gameObject)
            {
                tempTimeEnemyHpMinus = 0f;
                hitEnemy = hit.collider.gameObject;
            }
            
            EnemyHPMinus(hit.collider.gameObject);
            plasmaLine.SetPosition(0, startPoint.position);
            plasmaLine.SetPosition(1, hit.point);
            if (!effectHit.activeInHierarchy)
            {
                effectHit.SetActive(true);
            }

            effectHit.transform.position = hit.point;
            
        }
        else
        {
            // Pays out unfinished contact: with damage 10 and distTimeShoot 0.5, a beam that
            // leaves after 0.2 s deals 10 * 0.2 / 0.5 = 4.
            if (tempTimeEnemyHpMinus != 0f)
            {
                hitEnemy.GetComponent<AbsEnemyController>().HP(inforParameterDrone.damage * (tempTimeEnemyHpMinus / inforParameterDrone.distTimeShoot), true);
                tempTimeEnemyHpMinus = 0f;
            }
            if (effectHit.activeInHierarchy)
            {
                effectHit.SetActive(false);
            }

            plasmaLine.SetPosition(0, startPoint.position);
            plasmaLine.SetPosition(1, endPosition.position);
        }
    }

    void EnemyHPMinus(GameObject enemy)
    {
        tempTimeEnemyHpMinus += Time.deltaTime;
        if (tempTimeEnemyHpMinus > inforParameterDrone.distTimeShoot)
        {
            tempTimeEnemyHpMinus = 0;
            enemy.GetComponent<AbsEnemyController>().HP(inforParameterDrone.damage, true);
        }
    }
   
}
