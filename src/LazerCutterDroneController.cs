/*
 * Plasma drone whose beam origin sweeps back and forth. Each Shoot draws the plasma beam through
 * the base class, then turns startPoint about its local z axis between -40 and 40 degrees, playing
 * the laser sound at each turn.
 */
using UnityEngine;

public class LazerCutterDroneController : PlasmaDroneController
{

    enum DirectionRotate
    {
        Right,
        Left
    }
    
    const float maxAngle = 40;
    
    Vector3 tempRotate;

    float angleZ;

    DirectionRotate directionMove;
    
    public float speed = 1f;
    public override void InitConstant(int id, ObjectPoolManager pool)
    {
        base.InitConstant(id, pool);
        directionMove = DirectionRotate.Left;

    }

    public override void UpdateFrame()
    {
        base.UpdateFrame();
    }

    public override void Shoot()
    { 
        base.Shoot(); 

        RotateLazer();
    }
    

    /// <summary>
    /// The step is Time.timeScale * speed per call, not scaled by frame time. With speed 1 and time
    /// scale 1, it takes 40 calls to go from 0 to 40 degrees and then 80 calls to reach -40. The
    /// angle can pass a limit by up to one step before it turns.
    /// </summary>
    void RotateLazer()
    {
        switch (directionMove)
        {
            case DirectionRotate.Left:
                angleZ +=  Time.timeScale * speed;
                tempRotate.z = angleZ;
                startPoint.localEulerAngles = tempRotate;
                if (angleZ >= maxAngle)
                {
                    AudioAssistant.Shot("drone_laser");
                    directionMove = DirectionRotate.Right;
                }
                break;
            case DirectionRotate.Right:
                angleZ -=  Time.timeScale * speed;
                tempRotate.z = angleZ;
                startPoint.localEulerAngles = tempRotate;
                if (angleZ <= -maxAngle)
                {
                    AudioAssistant.Shot("drone_laser");
                    directionMove = DirectionRotate.Left;
                }
                break;
        }
    }
}
