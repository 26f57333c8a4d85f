/*
 * Keeps a notification in step with saved data. Init subscribes to PlayerPrefManager.UpdateData
 * and refreshes once. Later refreshes happen on enable and whenever a changed key is in typeShows.
 * Subclasses redraw in UpdateAllData.
 */
using System;
using UnityEngine;

public class BaseNotify : MonoBehaviour
{
    [SerializeField]
    protected USER_DATA_SIMPLE[] typeShows;
    protected DataController dataController;
    private bool isInit;
    public Action<int> OnChangeStateNotify;
    public virtual void Init(DataController dataController)
    {
        this.dataController = dataController;
        PlayerPrefManager.UpdateData += UpdateData;
        UpdateAllData();
        isInit = true;
    }

    private void OnDestroy()
    {
        PlayerPrefManager.UpdateData -= UpdateData;
    }


    private void OnEnable()
    {
        // Skips refreshing until Init has supplied dataController.
        if (!isInit) return;
        UpdateAllData();
    }

    protected virtual void UpdateAllData()
    {
    }


    protected virtual void UpdateData(USER_DATA_SIMPLE typeShow)
    {
        for (int i = 0; i < typeShows.Length; i++)
        {
            if (typeShows[i] != typeShow) continue;
            UpdateAllData();
            break;
        }
    }
}
