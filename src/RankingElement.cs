/*
 * One row of the ranking board. It holds the avatar, name, score and rank-change marker, and it
 * derives its rank number and background alpha from its sibling position under the board's parent.
 */
using UnityEngine;
using UnityEngine.UI;

public class RankingElement : MonoBehaviour
{
    [SerializeField] private  Text txtIndex;
    [SerializeField] private  Text txtName;
    [SerializeField] private  Text txtRepPoint;
    [SerializeField] private  Image imgAvatar;
    [SerializeField] private Image imgRankStatus;
    [SerializeField] private  Image imgBackground;
    [SerializeField] private  RectTransform rectransf;
    [SerializeField] private CanvasGroup canvasGroupRankingStatus;
    /// <summary>
    /// Set in InitConstant. SetUpIndex reads it for the alpha, so InitConstant must run first or a
    /// NullReferenceException is thrown.
    /// </summary>
    RankingController controller;

    public RectTransform RecTransf { get { return rectransf; } }
    public string getName { get { return txtName.text; } }
    /// <summary>
    /// Call this after rows are reordered, because the rank comes from the live sibling order. For
    /// example, the third child has index 2, shows "3" and gets alpha 0.7.
    /// </summary>
    public void SetUpIndex()
    {
        int index = rectransf.GetSiblingIndex();
        this.UpdateIndex(index);
        this.SetUpIndexBG(index);
    }

    /// <summary>
    /// STAY hides the marker through the canvas group's alpha. DOWN uses sprDown, and any other
    /// state uses sprUp.
    /// </summary>
    public void SetRankingState(RankingState state)
    {
        if(state == RankingState.STAY)
        {
            canvasGroupRankingStatus.alpha = 0f;
            return;
        }
        canvasGroupRankingStatus.alpha = 1;
        if(state == RankingState.DOWN)
        {
            imgRankStatus.sprite = DataController.instance.dataResource.sprDown;
        }
        else
        {
            imgRankStatus.sprite = DataController.instance.dataResource.sprUp;
        }
    }

    public void InitConstant(RankingController controller)
    {
        this.controller = controller;
    }

    void UpdateIndex(int index)
    {
        txtIndex.text = (index + 1).ToString();
    }

    void SetUpIndexBG(int index)
    {
        // Color is a struct, so the copy is changed and assigned back. Only alpha changes; RGB is
        // kept.
        Color bgColor = imgBackground.color;
        bgColor.a = controller.GetAlphaColor(index);
        imgBackground.color = bgColor;
    }

    public void SetDataRankingElement(Sprite avatar, string name)
    {

        this.imgAvatar.sprite = avatar;
        this.txtName.text = name;
    }

    public void SetRepPoint(string RepPoint)
    {
        this.txtRepPoint.text = RepPoint;
    }

    /// <summary>
    /// Destroys the whole row GameObject; Unity carries this out at the end of the current frame.
    /// </summary>
    public void SeftDestroy()
    {
        Destroy(this.gameObject);
    }
}
