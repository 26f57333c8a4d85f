/*
 * Serializable gun settings: damage per bullet, bullet count, bullet weapon id and x2Boost, which
 * defaults to 1.
 */
using System;

[Serializable]
public class GunInfor
{
	public float DamagePerBullet;

	public int NumberBullet;

	public IdWeapon idBullet;

	public int x2Boost = 1;
}
