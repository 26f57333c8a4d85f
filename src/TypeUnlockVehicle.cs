/// <summary>
/// Vehicle unlock types: DIAMOND is 0 and IN_APP is 1.
/// </summary>
public enum TypeUnlockVehicle
{
    DIAMOND,
    IN_APP
}
