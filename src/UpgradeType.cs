/*
 * Index into GarageView.listElement.
 */
public enum UpgradeType
{
    ARMOR,
    MAIN_GUN,
    SIDE_GUN,
    ADVANCE_GUN
}
