/*
 * Base for objects that are set up at a start position and can spawn a background.
 */
using UnityEngine;

public abstract class ILoadBackground : MonoBehaviour
{
    public abstract void Init(Vector3 v3_PosStart);
    public abstract void SpawnBackground();
}
