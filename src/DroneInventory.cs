/*
 * One drone the player owns. level starts at 1 and goes up by one with each coin upgrade
 * (ShopDataDrone.quantityCoinUpgrade[level] is the price of the next one); rankMax is the number
 * of ranks opened with chests. The upgrades of a drone are shared evenly over its ranks
 * (ShopDataDrone.maxRank): with 3 ranks and 13 prices, 4 levels make a rank, so level 6 is rank 1
 * with 1 level filled. A drone whose current rank reaches rankMax waits for a chest; one whose
 * current rank reaches maxRank is fully upgraded.
 */
[System.Serializable]
public class DroneInventory
{
    public int id;
    public int quantity;
    public int level;
    public int rankMax;

    /// <summary>
    /// Ranks completed by upgrades.
    /// </summary>
    public int GetCurrentRank
    {
        get { return (level - 1) / LevelInOneRank; }
    }

    /// <summary>
    /// Levels filled in the rank being upgraded (an index of DataResource.listImageLevelDrone).
    /// </summary>
    public int GetCurrentLevelAtRank
    {
        get { return (level - 1) % LevelInOneRank; }
    }

    private int LevelInOneRank
    {
        get
        {
            ShopDataDrone data = DataController.instance.dataInput.listDataDrone[DataConfig.HASH_ID_DRONE[id]];
            return (data.quantityCoinUpgrade.Length - 1) / data.maxRank;
        }
    }
}
