/*
 * Builds one CrewUpgradeElement per drone under transParentElement and relays the controller's
 * per-index calls to those rows. Row i stands for listDataDrone[i] and uses listDroneBigSize[i] as
 * its icon. The view also owns the chest button, the found counter, the description text and the
 * chest badge.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CrewView : MonoBehaviour
{
    [SerializeField] private CrewUpgradeElement crewUpgradeElement;
    [SerializeField] private Button btnOpenDroneChest;
    [SerializeField] private Transform transParentElement;
    private CrewController controller;
    [SerializeField] private Text txtAmountDroneFound;
    [SerializeField] private Text txtInforDrone;
    [SerializeField] private ScrollRect scrollRect;
    [SerializeField] private CanvasGroup canvasNotify;
    [SerializeField] private GameObject objBoxAndOpenButton;
    [SerializeField] private ContentScaler contentScaler;
    [SerializeField] private GridLayoutGroup gridLayoutGroup;
    [SerializeField] private ContentSizeFitter contentSizeFilter;
    private List<CrewUpgradeElement> listCrewElement = new List<CrewUpgradeElement>();
    public void InitConstant(List<ShopDataDrone> listDrone, CrewController controller)
    {
        this.controller = controller;
        contentScaler.Init();
        btnOpenDroneChest.onClick.AddListener(OpenChest);
        for (int i = 0; i < listDrone.Count; i++)
        {
            // Each row is cloned from the serialized prefab. Passing false to SetParent keeps the
            // clone's local layout values instead of its world position.
            CrewUpgradeElement crewElement = Instantiate(crewUpgradeElement);
            crewElement.InitConstant(i, DataController.instance.dataResource.listDroneBigSize[i], controller);
            crewElement.transform.SetParent(transParentElement, false);
            listCrewElement.Add(crewElement);
        }
        // Waiting one frame lets the grid and the size fitter place the rows once. After that they
        // are disabled and no longer recompute layout on their own.
        StartCoroutine(DisableLayoutNextFrame());
    }
    private IEnumerator DisableLayoutNextFrame()
    {
        yield return null;
        contentSizeFilter.enabled = false;
        gridLayoutGroup.enabled = false;
    }
    public Button GetButtonOpen() => btnOpenDroneChest;
    public GameObject GetBoxAndOpen() => objBoxAndOpenButton;
    public void UpdateDroneFound(string amount)
    {
        txtAmountDroneFound.text = amount;
    }
    public void InitProcess(int index, int currentRank, int maxRank, int levelAtCurrentRank)
    {
        listCrewElement[index].InitProcess(currentRank, maxRank, levelAtCurrentRank);
    }
    public void ShowFxUpgrade(int index, int currentRank)
    {
        listCrewElement[index].ShowFxUpgrade(currentRank);
    }
    public void InitPrice(int index, bool isMax, string price)
    {
        listCrewElement[index].InitPrice(isMax, price);
    }
    public void InitStateNotiOpenChest(bool isShow)
    {
        // canvasNotify may be left unassigned, hence the null check.
        if(canvasNotify != null)
            canvasNotify.alpha = isShow ? 1 : 0;
    }
    public void InitStateNotify(int index, bool isEnoughMoney)
    {
        listCrewElement[index].SetStateNotify(isEnoughMoney);
    }
    public void SetLocked(int index, bool isUnlock)
    {
        listCrewElement[index].SetUnlockedState(isUnlock);
    }
    public void SetRank(int index, Sprite rank)
    {
        listCrewElement[index].SetRank(rank);
    }
    public void SelectDrone(int index, string information)
    {
        txtInforDrone.text = string.Empty;
        // The text is cleared first, and the DOTween DOText tween then types the description in
        // over 0.5 seconds.
        txtInforDrone.DOText(information, 0.5f);
        for (int i = 0; i < listCrewElement.Count; i++)
        {
            listCrewElement[i].OnStateSelected(index == i);
        }
    }
    private void ScrollerJumpToChild(RectTransform child)
    {
        float posChildY = child.position.y;
        float posVieportY = scrollRect.viewport.position.y;
        float distance = posChildY - posVieportY;
        Vector2 posContent = scrollRect.content.position;//our center pos
        posContent.y -= distance;
        scrollRect.content.DOMove(posContent, 0.2f);
    }
    private void OpenChest()=>controller.OpenChestDrone(); 
    public void OrderList(List<int> listOrder)
    {
        // listOrder[i] is the row index that ends up at sibling position i.
        for (int i = 0; i < listOrder.Count; i++)
        {
            listCrewElement[listOrder[i]].transform.SetSiblingIndex(i);
        }
    }
}
