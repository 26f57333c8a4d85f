/*
 * Shows the highlighted cursor row on the ranking board: avatar, name, rank text, a reputation
 * score that can scramble-animate to a new value through DOTween, and an up or down marker.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.UI;

public class RankingCusor : MonoBehaviour
{
    [SerializeField] private Text txtIndex;
    [SerializeField] private Text txtName;
    [SerializeField] private Text txtRepPoint;
    [SerializeField] private Image imgAvatar;
    [SerializeField] private Image imgRankStatus;
    [SerializeField] private CanvasGroup canvasGroupRankingStatus;

    public void SetBasePlayer(Sprite avatar, string namePlayer)
    {
        imgAvatar.sprite = avatar;
        txtName.text = namePlayer;
    }

    public void SetScorePlayer(string repPoint, bool isSmooth =true)
    {
        // Any running text tween is killed first so it cannot overwrite the new value. The
        // equality check then compares against whatever text the killed tween left, which may be
        // partway through a scramble.
        txtRepPoint.DOKill();
        if(string.Equals(repPoint, txtRepPoint.text))
            return;
        if (isSmooth)
        {
            // Tweens the text to the new value over one second, scrambling with digits only. The
            // false argument disables rich-text parsing.
            txtRepPoint.DOText(repPoint, 1f, false, ScrambleMode.Numerals);
        }
        else
        {
            txtRepPoint.text = repPoint;
        }
    }

    /// <summary>
    /// STAY hides the marker by setting alpha to 0, so the object stays active. DOWN shows sprDown,
    /// and every other state shows sprUp.
    /// </summary>
    public void SetRankingState(RankingState state)
    {
        if (state == RankingState.STAY)
        {
            canvasGroupRankingStatus.alpha = 0f;
            return;
        }
        canvasGroupRankingStatus.alpha = 1f;
        if (state == RankingState.DOWN)
        {
            imgRankStatus.sprite = DataController.instance.dataResource.sprDown;
        }
        else
        {
            imgRankStatus.sprite = DataController.instance.dataResource.sprUp;
        }
    }
    
    public void SetIndex(string index)
    {
        txtIndex.text = index;
    }
}
