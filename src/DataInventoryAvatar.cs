/*
 * One avatar the player owns (DataPlayer.listAvatarInventory), kept in PlayerPrefs by id.
 */
[System.Serializable]
public class DataInventoryAvatar
{
    public int id;
    public int quantity;
}
