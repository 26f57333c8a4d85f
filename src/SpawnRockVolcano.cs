/*
 * During the FEVER2 bonus level only, this spawns a pooled rock every 0.3 units of speed-scaled
 * time and a pooled FXFever2 effect every 1 unit. Both are added to the scene's object list, so
 * ScenePlayController.UpdateObject drives them from then on. Init caches the spawn point and
 * subscribes to the bonus-level start and end events, and the owner must then call UpdateFrame
 * every frame. Rocks hop between left, middle and right columns, so two rocks in a row never share
 * a column.
 */
using UnityEngine;

public class SpawnRockVolcano : MonoBehaviour, ISpawnDecorate
{
    /// <summary>
    /// The timers start at these thresholds and the check is strictly greater, so the first frame
    /// after FEVER2 starts spawns a rock and an effect at once: 0.3 plus a 0.016 frame is 0.316,
    /// which is above 0.3.
    /// </summary>
    private readonly float TIME_UPDATE_SPAWN_ROCK = 0.3f;

    private readonly float TIME_UPDATE_SPAWN_FX = 1f;

    private readonly float RANGE_SPAWN_ROCK_LEFT_X_MIN = -3f;

    private readonly float RANGE_SPAWN_ROCK_LEFT_X_MAX = -2.5f;

    private readonly float RANGE_SPAWN_ROCK_RIGHT_X_MIN = 2.5f;

    private readonly float RANGE_SPAWN_ROCK_RIGHT_X_MAX = 3f;

    [SerializeField]
    private Transform mTransfSpawnRock;

    private ScenePlayController scenePlayController;

    private float f_TempTimeSpawnRock;

    private float f_TempTimeSpawnFX;

    private float f_TempDeltaTime;

    /// <summary>
    /// This is set only by the FEVER2 start and end events, and while it is false the timers stay
    /// frozen.
    /// </summary>
    private bool canSpawn;

    private GameObject fxRock;

    private POSITION_SPAWN e_posSpawn;

    private Vector3 v3_TempPosition;

    public enum POSITION_SPAWN
    {
        LEFT,
        RIGHT,
        MID
    }

    public void Init(ScenePlayController scenePlayController)
    {
        this.scenePlayController = scenePlayController;
        // This is a cached copy of the spawn point, and Spawn later overwrites only x, so every
        // rock keeps this y and z.
        v3_TempPosition = mTransfSpawnRock.position;
        f_TempTimeSpawnRock = TIME_UPDATE_SPAWN_ROCK;
        f_TempTimeSpawnFX = TIME_UPDATE_SPAWN_FX;
        AddListener();
    }

    public void AddListener()
    {
        scenePlayController.evenGamePlayManager.OnStartBonusLevel += StartSpawn;
        scenePlayController.evenGamePlayManager.OnBeforeEndBonusLevel += EndSpawn;
    }

    public void UpdateFrame()
    {
        if (canSpawn)
        {
            // Time is multiplied by gameSpeed, so at gameSpeed 2 rocks arrive about every 0.15
            // seconds of real time.
            f_TempDeltaTime = UnityEngine.Time.deltaTime * scenePlayController.gameSpeed;
            f_TempTimeSpawnRock += f_TempDeltaTime;
            f_TempTimeSpawnFX += f_TempDeltaTime;
            if (f_TempTimeSpawnRock > TIME_UPDATE_SPAWN_ROCK)
            {
                Spawn();
                // Resetting to zero drops any overshoot, so the real interval is slightly longer
                // than the threshold.
                f_TempTimeSpawnRock = 0f;
            }

            if (f_TempTimeSpawnFX > TIME_UPDATE_SPAWN_FX)
            {
                SpawnFx();
                f_TempTimeSpawnFX = 0f;
            }
        }
    }

    public virtual void Spawn()
    {
        int firstRockId = 19;
        int lastRockId = 24;
        // The int overload excludes its upper bound, hence the +1, so pool ids 19 through 24 are
        // all possible.
        int rockId = UnityEngine.Random.Range(firstRockId, lastRockId + 1);
        ChangeEnumPosition();
        v3_TempPosition.x = GetXSpawn();
        GameObject rock = scenePlayController.poolManager.SpawnGameObj(rockId);
        scenePlayController.listObjectController.Add(rock.GetComponent<AbsObjectController>());
        rock.GetComponent<RockDeco>().Init(v3_TempPosition);
        rock.SetActive(true);
    }

    public virtual void SpawnFx()
    {
        fxRock = scenePlayController.poolManager.SpawnGameObj(18);
        scenePlayController.listObjectController.Add(fxRock.GetComponent<AbsObjectController>());
        // Unlike rocks, effects read the spawn transform's current position, so moving that
        // transform after Init shifts effects but not rocks.
        fxRock.GetComponent<FXFever2>().Init(mTransfSpawnRock.position);
        fxRock.SetActive(true);
    }

    private float GetXSpawn()
    {
        float result = 0f;
        if (e_posSpawn == POSITION_SPAWN.LEFT)
        {
            result = UnityEngine.Random.Range(RANGE_SPAWN_ROCK_LEFT_X_MIN, RANGE_SPAWN_ROCK_LEFT_X_MAX);
        }
        else if (e_posSpawn == POSITION_SPAWN.RIGHT)
        {
            result = UnityEngine.Random.Range(RANGE_SPAWN_ROCK_RIGHT_X_MIN, RANGE_SPAWN_ROCK_RIGHT_X_MAX);
        }
        else if (e_posSpawn == POSITION_SPAWN.MID)
        {
            result = UnityEngine.Random.Range(-0.2f, 0.2f);
        }

        return result;
    }

    /// <summary>
    /// This picks one of the two other columns at even odds. The field starts as LEFT, its default
    /// value, so the first rock lands in the middle or on the right.
    /// </summary>
    private void ChangeEnumPosition()
    {
        if (e_posSpawn == POSITION_SPAWN.LEFT)
        {
            e_posSpawn = (((UnityEngine.Random.Range(0, 2) == 0) ? POSITION_SPAWN.MID : POSITION_SPAWN.RIGHT));
        }
        else if (e_posSpawn == POSITION_SPAWN.RIGHT)
        {
            e_posSpawn = (((UnityEngine.Random.Range(0, 2) == 0) ? POSITION_SPAWN.MID : POSITION_SPAWN.LEFT));
        }
        else if (e_posSpawn == POSITION_SPAWN.MID)
        {
            e_posSpawn = (((UnityEngine.Random.Range(0, 2) == 0) ? POSITION_SPAWN.LEFT : POSITION_SPAWN.RIGHT));
        }
    }

    private void StartSpawn(IdBonusLevel idBonusLevel)
    {
        if (idBonusLevel == IdBonusLevel.FEVER2)
        {
            canSpawn = true;
        }
    }

    private void EndSpawn(IdBonusLevel idBonusLevel)
    {
        if (idBonusLevel == IdBonusLevel.FEVER2)
        {
            canSpawn = false;
            // Restoring the thresholds makes the next FEVER2 start spawn immediately, just like
            // the first one did.
            f_TempTimeSpawnRock = TIME_UPDATE_SPAWN_ROCK;
            f_TempTimeSpawnFX = TIME_UPDATE_SPAWN_FX;
        }
    }
}
