/*
 * Progress of one job (DataPlayer.listJobInventory): quantity counts what the job asks for.
 */
[System.Serializable]
public class JobInventory
{
    public int id;
    public int quantity;
}
