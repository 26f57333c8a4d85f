/// <summary>
/// Two vehicle parameters, MAIN_GUN as 0 and SUB_GUN as 1.
/// </summary>
public enum ParameterVehicle
{
    MAIN_GUN,
    SUB_GUN
}
