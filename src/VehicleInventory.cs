/*
 * One car the player owns: its upgrade levels, advance gun set and skins, kept in PlayerPrefs by
 * id. The base levels are the stored ones; the level* getters are what the garage and the ship read.
 */
[System.Serializable]
public class VehicleInventory
{
    public int id;
    public int quantity;
    public int levelAmor;
    public int baseLevelMachineGun;
    public int baseLevelSideGun;
    public int baseLevelAdvanceGun;
    public IndexGunSet indexGunAdvance;
    public bool[] listStateUnlockSkin;
    public int currentSkin;

    public VehicleInventory(int numberSkin)
    {
        listStateUnlockSkin = new bool[numberSkin];
    }

    public int levelMachineGun
    {
        get { return baseLevelMachineGun; }
    }

    public int levelExtraGun
    {
        get { return baseLevelSideGun; }
    }

    public int levelAdvanceGun
    {
        get { return baseLevelAdvanceGun; }
    }
}
