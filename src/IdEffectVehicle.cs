/// <summary>
/// Keys of FxVehicleDictionary; head effect is 0, body effect is 1.
/// </summary>
public enum IdEffectVehicle
{
    FX_HEAD_GUN_TEMPEST,
    FX_BODY_GUN_TEMPEST
}
