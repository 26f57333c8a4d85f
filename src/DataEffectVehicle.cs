/*
 * Asset wrapping one FxVehicleDictionary, created from the DataShop/DataVehicleEffect asset menu.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "DataShop/DataVehicleEffect", fileName = "EffectVehicle.asset")]
public class DataEffectVehicle : ScriptableObject
{
	public FxVehicleDictionary fxVehicle;
}
