/*
 * One gun set the player owns (DataPlayer.listGunSetInventory), kept in PlayerPrefs by id.
 */
[System.Serializable]
public class GunSetInventory
{
    public int id;
    public int quantity;
}
