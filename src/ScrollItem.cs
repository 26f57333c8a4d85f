/*
 * Cloud or scenery piece that slides down at a fixed speed and jumps back to a start height when
 * it passes a limit. Every call does nothing until Init sets isMove.
 */
using UnityEngine;

public class ScrollItem : MonoBehaviour
{
    protected Transform mTrans;
    [SerializeField]
    protected float speed;
    protected bool isMove;
    private Vector3 v3Limit, v3Start;
    protected Vector3 v3PositionStart;
    protected Vector3 tempPosition = Vector3.zero;

	public virtual void Init(Vector3 v3PosStart,Vector3 v3PosLimit,float howFar)
	{
        isMove = true;
        mTrans = transform;
        tempPosition = mTrans.position;
        v3PositionStart = mTrans.position;
        v3Start = v3PosStart;
        v3Limit = v3PosLimit;
    }

    public virtual void Move()
	{
        if (!isMove)
            return;

        // Scaled by frame time: speed 2 moves 2 units per second at any frame rate.
        tempPosition.y -= Time.deltaTime * speed;
        mTrans.position = tempPosition;
        CheckScollItem();
	}

    public virtual void ZoomIn(float z)
    {
        if (!isMove)
            return;

        // Only the stored z changes; the transform picks it up on the next Move.
        tempPosition.z = v3PositionStart.z + z;
    }

    public virtual void ZoomOut(float z)
    {
        if (!isMove)
            return;

        tempPosition.z = v3PositionStart.z - z;
    }


    public virtual void CheckScollItem()
    {
        // Only y resets; x and z are kept.
        if(mTrans.position.y < v3Limit.y)
        {
            tempPosition.y = v3Start.y;
        }
    }
}
