/*
 * Vehicle ids: the keys of DataConfig.HASH_ID_VEHICLE.
 */
public enum IdVehicle
{
    VEHICLE_10 = 10,
    VEHICLE_11 = 11,
    VEHICLE_12 = 12,
    VEHICLE_13 = 13,
    VEHICLE_14 = 14,
    VEHICLE_15 = 15,
    VEHICLE_16 = 16,
    VEHICLE_17 = 17,
    VEHICLE_18 = 18
}
