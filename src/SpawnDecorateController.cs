/*
 * Holds the decoration spawners and drives them: Init creates the zone's background effect once
 * and then initialises each spawner, and UpdateFrame forwards every frame to each one in list
 * order. SerializedMonoBehaviour lets the list of interfaces be set in the inspector.
 */
using System.Collections.Generic;
using UnityEngine;
using Sirenix.OdinInspector;

public class SpawnDecorateController : SerializedMonoBehaviour
{
    private ObjectPoolManager poolManager;
    private ScenePlayController scenePlayController;
    private TypeZone typeZone;

    [SerializeField]
    private List<ISpawnDecorate> lsSpawnDeco;

    public void Init(ScenePlayController scenePlayController)
    {
        this.scenePlayController = scenePlayController;
        poolManager = scenePlayController.poolManager;
        typeZone = DataController.instance.UserProfile.levelBossData.typeZone;
        SpawnFxBackground();
        for (int i = 0; i < lsSpawnDeco.Count; i++)
        {
            lsSpawnDeco[i].Init(scenePlayController);
        }
    }

    public virtual void UpdateFrame()
    {
        for (int i = 0; i < lsSpawnDeco.Count; i++)
        {
            lsSpawnDeco[i].UpdateFrame();
        }
    }

    public void SpawnFxBackground()
    {
        // Zones without a background effect entry get none; otherwise only the entry's first
        // object is created, at the origin.
        if (!scenePlayController.dataResource.listFxBg.ContainsKey(typeZone)) return;
        var fxBg = scenePlayController.dataResource.listFxBg[typeZone].m_objects[0];
        Instantiate(fxBg, Vector3.zero, Quaternion.identity);
    }
}
