/*
 * Vehicle asset holding main and side gun settings as GunInfor arrays, plus an integer armor
 * array.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "DataShop/ParameterVehicle", fileName = "ParameterVehicle.asset")]
public class InfoDataVehicle : ScriptableObject
{
	[Header("MainGun")]
	public GunInfor[] m_MainGunInfor;

	[Header("SideGun")]
	public GunInfor[] m_SideGunInfor;

	[Header("Amor Vehicle")]
	public int[] armor;
}
