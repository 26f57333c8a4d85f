/*
 * Drops the items that dying enemies leave (AbsEnemyController.SpawnItem). Each item comes from the
 * pool under its IdItemInGame number, joins ScenePlayController.listItem, which UpdateItem runs each
 * frame, and leaves that list when it is collected or scrolls away.
 */
using UnityEngine;

public class ItemController : MonoBehaviour
{
    private ScenePlayController scenePlayController;

    public void Init(ScenePlayController scenePlayController)
    {
        this.scenePlayController = scenePlayController;
    }

    public void SpawnItem(IdItemInGame idItem, Vector3 posSpawn, AbsEnemyController enemyController)
    {
        AbsItemInGame item = scenePlayController.poolManager.SpawnItem((int)idItem);
        scenePlayController.listItem.Add(item);
        item.Init(scenePlayController, posSpawn);
        item.gameObject.SetActive(true);
    }

    /// <summary>
    /// How many items with this pool id are on the road now.
    /// </summary>
    public int GetNumberItemCurrent(int id)
    {
        int number = 0;
        for (int i = 0; i < scenePlayController.listItem.Count; i++)
        {
            if (scenePlayController.listItem[i].id == id)
            {
                number++;
            }
        }
        return number;
    }
}
