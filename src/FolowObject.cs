/*
 * Each frame, moves this object straight toward a target at moveSpeed units per second and turns
 * its 2D facing, rotation about Z with local X as forward, toward the target at rotationSpeed
 * degrees per second. Nothing happens until Init supplies a target, and after that the target must
 * stay non-null.
 */
using UnityEngine;

public class FolowObject : MonoBehaviour
{
    /// <summary>
    /// người mà nó theo dõi
    /// </summary>
    public Transform target;
    /// <summary>
    /// tốc độ di chuyển của đạn
    /// </summary>
    public float moveSpeed = 500f;
    /// <summary>
    /// tốc độ quay của đạn
    /// </summary>
    public float rotationSpeed = 500f;

    bool isInited = false;

    public void Init(Transform target, float moveSpeed = 500f, float rotationSpeed = 500f)
    {
        this.target = target;
        this.moveSpeed = moveSpeed;
        this.rotationSpeed = rotationSpeed;
        isInited = true;
    }

    private void Update()
    {
        if (isInited == false)
        {
            return;
        }
        this.transform.position = Vector3.MoveTowards(this.transform.position, this.target.transform.position, moveSpeed * Time.deltaTime);
        // Measured after the move, so on arrival the vector is zero, Atan2 gives 0, and the object
        // turns toward +X.
        Vector3 vectorTarget = this.target.transform.position - this.transform.position;
        var angle = Mathf.Atan2(vectorTarget.y, vectorTarget.x) * Mathf.Rad2Deg;
        var rotationGun = Quaternion.AngleAxis(angle, Vector3.forward);
        this.transform.rotation = Quaternion.RotateTowards(this.transform.rotation, rotationGun, Time.deltaTime * rotationSpeed);
    }
}
