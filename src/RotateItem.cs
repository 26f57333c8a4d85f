/*
 * Init picks clockwise or counter-clockwise at random and must run first. Each Rotate call then
 * turns the object about z at speedRotate degrees per second of frame time.
 */
using UnityEngine;

public class RotateItem : MonoBehaviour {
    private Vector3 tempRotate;
    private Transform mTrans;
    public float speedRotate = 100; 

    public virtual void Init() {
        mTrans = gameObject.transform;
        tempRotate = UnityEngine.Random.Range(0, 2) == 0 ? Vector3.forward : Vector3.back;
    }

    public virtual void Rotate() {
        mTrans.Rotate(tempRotate * Time.deltaTime * speedRotate);
    }
}
