/*
 * Shows the drone just opened from a chest. The id from ResultCollection maps through
 * HASH_ID_DRONE to an index used for the big sprite and the shop data, and the owned drone's
 * rankMax picks the rank sprite. It then reinitializes any CrewController in the scene so it
 * reflects the new drone.
 */
using UnityEngine;

public class ResultOpenChestController : AbsExtraScreenController
{
    ResultOpenChestView resultView;

    public override void InitConstant()
    {
        base.InitConstant();
        resultView = GetComponent<ResultOpenChestView>();
        resultView.InitConstant();
        InitState();
    }

    public override void InitState()
    {
        base.InitState();
        int iDDrone = ResultCollection.Instance.idDroneOpenned;
        int hashDrone = DataConfig.HASH_ID_DRONE[iDDrone];
        Sprite sDrone = dataController.dataResource.listDroneBigSize[hashDrone];
        resultView.SetDroneAvatar(sDrone);

        ShopDataDrone dataDrone = dataController.dataInput.listDataDrone[hashDrone];
        string nameDrone = dataDrone.nameItem;
        resultView.SetDroneName(nameDrone);

        DroneInventory opennedDrone = dataController.UserProfile.GetDataDrone(iDDrone);
        int rank = opennedDrone.rankMax;
        // rankMax is one-based, so rank 1 uses the first rank sprite.
        Sprite sRank = dataController.dataResource.listRankDrone[rank - 1];
        resultView.SetDroneRanking(sRank);

        CrewController crew = FindObjectOfType<CrewController>();
        if (crew != null)
        {
            crew.InitState();
        }
    }
}
