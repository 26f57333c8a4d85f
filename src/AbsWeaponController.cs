/*
 * Abstract weapon: bind bullets to a character object, then fire.
 */
using UnityEngine;

public abstract class AbsWeaponController : MonoBehaviour {

	public abstract void InitBullet(UnityEngine.Object character);

	public abstract void Shoot();
}
