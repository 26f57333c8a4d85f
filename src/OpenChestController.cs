/*
 * Chest-opening screen. InitState reads the opened drone id from ResultCollection, maps it through
 * DataConfig.HASH_ID_DRONE to a list position for the shop data and sprite, and fills in rank and
 * name only when the player has that drone. It then loops the closed idle animation and resets the
 * view. OpenChest queues the opening sequence.
 */
using UnityEngine;

public class OpenChestController : AbsExtraScreenController
{
    private OpenChestView openChestView;
    public override void InitConstant()
    {
        base.InitConstant();
        openChestView = GetComponent<OpenChestView>();
        openChestView.InitConstant(this, dataController.dataResource.listDroneBigSize);
        InitState();
    }
    public override void InitState()
    {
        base.InitState();
        int idDrone = ResultCollection.Instance.idDroneOpenned;
        // Drone ids are not list positions, so the table converts the id before any list is
        // indexed.
        int idDroneConverted = DataConfig.HASH_ID_DRONE[idDrone];
        var shopDataDrone = dataController.dataInput.listDataDrone[idDroneConverted];
        string name = shopDataDrone.nameItem;
        Sprite sprDrone = dataController.dataResource.listDroneBigSize[idDroneConverted];
        DroneInventory droneInventory = dataController.UserProfile.GetDataDrone(idDrone);
        // With no inventory entry the name and rank are left as they were.
        if (droneInventory!=null)
        {
            int rankMax = droneInventory.rankMax;
            // As on the crew screen, rankMax counts from 1.
            Sprite rank = dataController.dataResource.listRankDrone[rankMax - 1];
            openChestView.SetRankMaxDrone(rank);
            openChestView.SetNameDroneOpen(name);
        }
        openChestView.SetSpriteDrone(sprDrone);
        openChestView.PlayAnimation("idle_close2", true);
        openChestView.InitState();
    }

    public void OpenChest()
    {
        // SetAnimation replaces track 0 at once. The AddAnimation calls queue after it, ending in
        // a looping idle_open.
        openChestView.PlayAnimation("idle_close", false);
        openChestView.AddAnimation("open_chest", false);
        openChestView.AddAnimation("idle_open", true);
    }
}
