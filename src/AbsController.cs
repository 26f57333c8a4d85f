/*
 * Base for screen controllers. InitConstant caches DataController and the GameObject and marks the
 * controller ready, after which every enable reruns InitState; the other hooks are empty.
 */
using UnityEngine;

public class AbsController : MonoBehaviour {
    private GameObject thisObject;
    private bool isInit;

    protected DataController dataController;
    public int indexExtraUI = -1;
    public bool isHideUnderPanel = true;

    public virtual void InitConstant() {
        dataController = DataController.instance;
        thisObject = gameObject;
        isInit = true;
    }

    public virtual void InitState() {
    }

    private void OnEnable() {
        if (!isInit) {
            return;
        }

        InitState();
    }

    public virtual void UpdateState() {

    }

    public virtual void UpdateEachSecond() {

    }

    /// <summary>
    /// Call only after InitConstant, which sets thisObject.
    /// </summary>
    public void SetActivePanel(bool isActive) {
        thisObject.SetActive(isActive);
    }
}
