/*
 * Base for widgets that mirror one stored player value. Init keeps the DataController, subscribes
 * UpdateData to the static PlayerPrefManager.UpdateData event and draws once. OnEnable redraws
 * only after Init, and OnDestroy unsubscribes.
 */
using UnityEngine;

public class SimpleDataUIShow : MonoBehaviour
{
    [SerializeField] protected USER_DATA_SIMPLE typeShow;
    protected DataController dataController;
    bool isInit;
    public virtual void Init(DataController dataController)
    {
        this.dataController = dataController;
        PlayerPrefManager.UpdateData += UpdateData;
        UpdateData(typeShow);
        isInit = true;
    }

    private void OnDestroy()
    {
        // The static event keeps this handler until it is removed here.
        PlayerPrefManager.UpdateData -= UpdateData;
    }

    private void OnEnable()
    {
        if (!isInit)
        {
            return;
        }
        UpdateData(typeShow);
    }

    protected virtual void UpdateData(USER_DATA_SIMPLE typeShow)
    {

    }
}
