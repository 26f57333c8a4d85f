/*
 * Keeps per-frame speed tables keyed by base speed values. Callers register a key once through an
 * AddKey method, and then each UpdateFrame rewrites the value for every key from deltaTime,
 * gameSpeed and timeScale. UpdateFrame also sets stepRoadSpeed, the distance the road moves this
 * frame. Until the first UpdateFrame after registration, a value equals its own key.
 */
using System.Collections.Generic;
using UnityEngine;

public class StepMoveEnemyManager : MonoBehaviour
{
    public Dictionary<float, float> speedMove;

    public Dictionary<float, float> speedGrow;

    public Dictionary<float, float> speedGrowFastShow;

    public Dictionary<float, float> speedGrowFastDie;

    /// <summary>
    /// These lists mirror the dictionary keys, so UpdateFrame walks a list while it writes into the
    /// dictionaries.
    /// </summary>
    private List<float> listKeyMove;

    private List<float> listKeyGrow;

    public Dictionary<float, float> speedItem;

    private List<float> listSpeedItem;

    public float stepRoadSpeed;

    private float roadSpeed;

    public ScenePlayController scenePlayController;

    private bool isInit;

    /// <summary>
    /// The tables are built before isInit turns true, and UpdateFrame does nothing until then.
    /// </summary>
    public virtual void Init(ScenePlayController scenePlayController)
    {
        InitSpeedEnemy();
        InitSpeedItem();
        InitRoadSpeed();
        this.scenePlayController = scenePlayController;
        isInit = true;
    }

    protected virtual void InitSpeedEnemy()
    {
        speedMove = new Dictionary<float, float>(10);
        speedGrow = new Dictionary<float, float>(10);
        speedGrowFastShow = new Dictionary<float, float>(10);
        speedGrowFastDie = new Dictionary<float, float>(10);
        listKeyMove = new List<float>(10);
        listKeyGrow = new List<float>(10);
    }

    protected virtual void InitSpeedItem()
    {
        speedItem = new Dictionary<float, float>(6);
        listSpeedItem = new List<float>(5);
    }

    protected virtual void InitRoadSpeed()
    {
        roadSpeed = DataController.instance.dataInput.speedRoad;
    }

    public void UpdateFrame()
    {
        if (isInit)
        {
            UpdateSpeedMove();
            UpdateSpeedGrow();
            UpdateSpeedItem();
            UpdateSpeedRoad();
        }
    }

    public void UpdateSpeedMove()
    {
        for (int i = 0; i < listKeyMove.Count; i++)
        {
            speedMove[listKeyMove[i]] = listKeyMove[i] * UnityEngine.Time.deltaTime;
        }
    }

    public void UpdateSpeedGrow()
    {
        for (int i = 0; i < listKeyGrow.Count; i++)
        {
            // The value blends toward the key as gameSpeed rises. At gameSpeed 1.5 and key 0.4
            // this gives 1.2, with 2.4 for fast show and 3.6 for fast die, and at gameSpeed 1
            // every key gives 1.
            speedGrow[listKeyGrow[i]] = 1f + (scenePlayController.gameSpeed - 1f) * listKeyGrow[i];
            speedGrowFastShow[listKeyGrow[i]] = 2f * speedGrow[listKeyGrow[i]];
            speedGrowFastDie[listKeyGrow[i]] = 3f * speedGrow[listKeyGrow[i]];
        }
    }

    public void UpdateSpeedItem()
    {
        for (int i = 0; i < listSpeedItem.Count; i++)
        {
            // Key 2 with deltaTime 0.02 and timeScale 1 gives 0.04 per frame.
            speedItem[listSpeedItem[i]] = UnityEngine.Time.deltaTime * listSpeedItem[i] * UnityEngine.Time.timeScale;
        }
    }

    public void UpdateSpeedRoad()
    {
        // With roadSpeed 5, deltaTime 0.02, gameSpeed 1.2 and a freeze factor of 1, the road moves
        // 0.12 units this frame; a freeze factor of 0 stops the road.
        stepRoadSpeed = roadSpeed * UnityEngine.Time.deltaTime * scenePlayController.gameSpeed * scenePlayController.gameSpeedWithFreezeDrone;
    }

    public void AddKeySpeedMove(float key)
    {
        // Float keys match only on exact equality and duplicates are ignored, so registering the
        // same speed twice adds nothing.
        if (!speedMove.ContainsKey(key))
        {
            speedMove.Add(key, key);
            listKeyMove.Add(key);
        }
    }

    public void AddKeySpeedGrowMove(float key)
    {
        if (!speedGrow.ContainsKey(key))
        {
            speedGrow.Add(key, key);
            speedGrowFastShow.Add(key, key);
            speedGrowFastDie.Add(key, key);
            listKeyGrow.Add(key);
        }
    }

    public void AddKeySpeedItem(float key)
    {
        if (!speedItem.ContainsKey(key))
        {
            speedItem.Add(key, key);
            listSpeedItem.Add(key);
        }
    }
}
