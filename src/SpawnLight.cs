/*
 * Spawns side lights on a random timer during play, placing a random pooled light of the current
 * zone at the left or right edge and adding it to the scene's light list. Any bonus level start
 * stops spawning and hides every light, and the bonus end resumes spawning with a fresh timer.
 */
using UnityEngine;

public class SpawnLight : MonoBehaviour, ISpawnDecorate
{
    private ScenePlayController scenePlayController;
    private ObjectPoolManager poolManager;

    private TypeZone typeZone;
    private bool canSpawn;
    private int i_TimeDelay;
    private int numberLightToRandom;

    [SerializeField] private Transform edgeLeft;
    [SerializeField] private Transform edgeRight;

    private float f_TempTimeCount;
    [SerializeField] private int timeDelayMinLight = 3;
    [SerializeField] private int timeDelayMaxLight = 5;

    public void Init(ScenePlayController scenePlayController)
    {
        this.scenePlayController = scenePlayController;
        poolManager = scenePlayController.poolManager;
        typeZone = DataController.instance.UserProfile.levelBossData.typeZone;
        // The +1 makes the max inclusive, so the defaults give 3, 4 or 5 seconds.
        i_TimeDelay = UnityEngine.Random.Range(timeDelayMinLight, timeDelayMaxLight + 1);
        // Read once here; the light table must hold an entry for the zone, and its object count
        // bounds the random index in Spawn.
        numberLightToRandom = scenePlayController.dataResource.listLights[typeZone].m_objects.Length;
        canSpawn = true;
        AddListener();
    }

    public void AddListener()
    {
        scenePlayController.evenGamePlayManager.OnStartBonusLevel += StartBonusLevel;
        scenePlayController.evenGamePlayManager.OnEndBonusLevel += EndBonusLevel;
    }

    public void UpdateFrame()
    {
        if (!canSpawn) return;
        f_TempTimeCount += Time.deltaTime;
        if (f_TempTimeCount > i_TimeDelay)
        {
            Spawn();
            i_TimeDelay = UnityEngine.Random.Range(timeDelayMinLight, timeDelayMaxLight + 1);
            f_TempTimeCount = 0;
        }
    }

    private void StartBonusLevel(IdBonusLevel idBonusLevel)
    {
        canSpawn = false;
        DeleteLight();
    }
    private void EndBonusLevel(IdBonusLevel idBonusLevel)
    {
        canSpawn = true;
        f_TempTimeCount = 0;
    }




    /// <summary>
    /// Random Light
    /// </summary>
    public void Spawn()
    {
        AbsDecorateController itemDecor;
        int i_RandomIndexLight;
        Vector3 v3_PosSpawn = Vector3.zero;
        // A zone with no lights never spawns one.
        if (numberLightToRandom == 0) return;

        /// Tạm thời chỉ random 2 giá trị -> side trái và phải
        v3_PosSpawn = UnityEngine.Random.Range(0, 2) == 1 ? edgeLeft.position : edgeRight.position;
        i_RandomIndexLight = UnityEngine.Random.Range(0, numberLightToRandom);
        itemDecor = poolManager.SpawnDecorateOutLane(i_RandomIndexLight, typeZone);
        itemDecor.Init(scenePlayController, v3_PosSpawn);
        scenePlayController.listLights.Add(itemDecor);
        itemDecor.gameObject.SetActive(true);
    }
    
    /// <summary>
    /// Kill all Light 
    /// </summary>
    public void DeleteLight()
    {
        // Lights are only deactivated and stay in the scene list.
        for (int i = 0; i < scenePlayController.listLights.Count; i++)
        {
            scenePlayController.listLights[i].gameObject.SetActive(false);
        }
    }
}
