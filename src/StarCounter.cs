/*
 * Builds a row of star images once, then shows a rating by swapping sprites; InitState only
 * changes stars that InitConstant already created.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StarCounter : MonoBehaviour
{
    [SerializeField] private Sprite sprStarOn = null;
    [SerializeField] private Sprite sprStarOff = null;
    [SerializeField] private Image starObject = null;
    [SerializeField] private Transform transParent = null;
    private List<Image> listStar = new List<Image>();
    private bool isInit;

    /// <summary>
    /// Only the first call clones starObject; later calls leave the length of the row unchanged.
    /// </summary>
    public void InitConstant(int numberStar)
    {
        if (isInit)
        {
            return;
        }
        else
        {
            isInit = true;
        }

        for (int i = 0; i < numberStar; i++)
        {
            Image star = Instantiate(starObject);
            star.gameObject.SetActive(true);
            star.transform.SetParent(transParent, false);
            listStar.Add(star);
        }
    }

    public void InitState (int numberStar)
    {
        // With 5 stars, InitState(2) lights stars 0 and 1 and turns the rest off.
        for (int i = 0; i < listStar.Count; i++)
        {
            listStar[i].sprite = i < numberStar ? sprStarOn : sprStarOff;
        }
    }
}
