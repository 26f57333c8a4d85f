/*
 * Drone ids (DataConfig.HASH_ID_DRONE keys 50-60); other ids are cast from the inventory.
 * NONE lies outside them.
 */
public enum IdDrone
{
    NONE = 0,
    DRONE_REPAIR = 53
}
