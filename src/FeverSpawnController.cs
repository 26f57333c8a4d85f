/*
 * Chooses which bonus level to spawn by a weighted draw among the levels that are unlocked.
 */
using UnityEngine;

public class FeverSpawnController : MonoBehaviour
{
    [HideInInspector]
    public ScenePlayController scenePlayController;
    
    public void Init(ScenePlayController scenePlayController)
    {
        this.scenePlayController = scenePlayController;
        
    }

    public IdBonusLevel RequestSpawn()
    {
        return GetBonusLevelSpawn();
    }

    public const float GAME_SPEED_MIN_SPAWN_ITEM_FEVER_2 = 1.6f;
    public IdBonusLevel GetBonusLevelSpawn()
    {
        // Equal weights of 100 give each eligible level the same chance: one half each when both
        // qualify, and certainty when only one does.
        var weighted = new System.Collections.Generic.Dictionary<IdBonusLevel, int>(new IdBonusLevelEnumComparer());

        bool fever1IsActived = DataController.instance.UserProfile.IsThisPickUpUnlocked((int)IdPickUp.FEVER_1);
		if (fever1IsActived)
		{
            weighted.Add(IdBonusLevel.FEVER1, 100);
		}

        // FEVER2 also needs gameSpeed strictly above 1.6; at exactly 1.6 it is left out.
        bool fever2IsActived = DataController.instance.UserProfile.IsThisPickUpUnlocked((int)IdPickUp.FEVER_2) && scenePlayController.gameSpeed > GAME_SPEED_MIN_SPAWN_ITEM_FEVER_2;
        if (fever2IsActived)
        {
            weighted.Add(IdBonusLevel.FEVER2, 100);
        }


        return WeightedRandomizer.From(weighted).TakeOne();
    }
}
