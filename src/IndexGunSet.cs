/*
 * RAPID to HOMING index DataInputController.listDataGunSet; RAPID (0) is the default.
 */
public enum IndexGunSet
{
    RAPID,
    PIERCING,
    AOE,
    HOMING,
    ONE_BULLET
}
