/*
 * Spins this object about its local z axis by speedRotation degrees every frame.
 */
using UnityEngine;

public class RotateObject : MonoBehaviour {

	public float speedRotation;

	// Update is called once per frame
	void Update () {
		transform.Rotate(new Vector3(0, 0, 1) * speedRotation);
	}
}
