/*
 * Every frame, pins the object to x = 0 and z = 0 and keeps its height.
 */
using UnityEngine;

public class hexa_arrow : MonoBehaviour
{
    void Update()
    {
        transform.position = new Vector3(0, transform.position.y, 0);
    }
}
