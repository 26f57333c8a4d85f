/*
 * Builds the lab grid with one LabUpgradeElement per pick-up, each given the icon at the same
 * index in listIconItem. It then passes per-index state from LabController to the matching tile.
 * The detail text box shows the chosen item's description.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LabView : MonoBehaviour
{
    [SerializeField]
    private LabUpgradeElement labElement;

    [SerializeField]
    private Transform transParentElement;

    [SerializeField]
    private Text txtInformationItem;

    [SerializeField]
    private ContentScaler contentScaler;

    [SerializeField]
    private GridLayoutGroup gridLayoutGroup;

    [SerializeField]
    private ContentSizeFitter contentSizeFilter;

    private LabController controller;
    List<LabUpgradeElement> listLabElement = new List<LabUpgradeElement>();

    float paddingLeft;
    float paddingTop;
    float paddingBottom;

    float cellSize;
    float spacingX;
    float spacingY;


    public void InitConstant(List<ShopDataPickUp> listPickUp, LabController controller)
    {
        this.controller = controller;
        contentScaler.Init();
        LabUpgradeElement element;
        for (int i = 0; i < listPickUp.Count; i++)
        {
            element = Instantiate(labElement);
            element.InitConstant(i, DataController.instance.dataResource.listIconItem[i], controller);
            element.transform.SetParent(transParentElement, false);
            listLabElement.Add(element);
        }
        StartCoroutine(DisableLayoutNextFrame());
    }

    /// <summary>
    /// Waits one frame so the grid and the size fitter can place the new tiles, then disables both
    /// so those positions stay as they are.
    /// </summary>
    IEnumerator DisableLayoutNextFrame()
    {
        yield return null;
        contentSizeFilter.enabled = false;
        gridLayoutGroup.enabled = false;
    }

    public void InitStateUnlock(int index, bool isUnlocked)
    {
        listLabElement[index].SetLockState(isUnlocked);
    }

    public void InitState(int index, float percentLvl, string level)
    {
        listLabElement[index].InitState(percentLvl, level);
    }

    public void InitState(int index, int levelReached)
    {
        listLabElement[index].InitState(levelReached);
    }

    public void SetPrice(int index, bool isMax, string price)
    {
        listLabElement[index].InitPrice(isMax, price);
    }

    public void SetStateNotify(int index, bool isEnoughtUprade)
    {
        listLabElement[index].SetStateNotify(isEnoughtUprade);
    }

    /// <summary>
    /// Clears the box first so DOText types the new text in over 0.3 seconds from empty, rather
    /// than changing over from the old text.
    /// </summary>
    public void ChooseItem(string information)
    {
        txtInformationItem.text = string.Empty;
        txtInformationItem.DOText(information, 0.3f);
    }
}
