/*
 * One pick-up (lab item) the player owns, with its upgrade level (from 1).
 */
[System.Serializable]
public class PickupInventory
{
    public int id;
    public int quantity;
    public int level;
}
