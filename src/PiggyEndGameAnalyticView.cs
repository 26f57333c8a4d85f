/*
 * Draws the end-game piggy: a Spine skin chosen by piggy level, a cheer or idle loop, the gem
 * value text, and a bar whose height is the percent times 2.6, with a fixed 270 when full, plus a
 * circle that fills at full. ShowFirst snaps the bar to the percent remembered in PiggyController.
 * Show then tweens from that height toward the profile's current percent, so calling them in that
 * order animates the progress gained since the remembered value.
 */
using DG.Tweening;
using Spine;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

public class PiggyEndGameAnalyticView : MonoBehaviour
{
    public SkeletonGraphic skeletonAnimation_Pig;
    public NameSkinPiggy[] skinsPig;
    [Header("Animation")]
    [SpineAnimation]
    public string cheerAnim;
    [SpineAnimation]
    public string idleAnim;

    [Header("UI")]
    public RectTransform rectTransValue;
    public Image percentCircle;
    public Text valueReward_Text;
    /// <summary>
    /// Bar speed in height units per second. Show sets it to 500 before computing tween durations.
    /// </summary>
    private float speedUpPercent = 5f;

    public void ShowFirst()
    {
        int levelPig = DataController.instance.PiggyProfile.CurrentlevelPiggy;
        // levelPig indexes skinsPig and dataPiggy directly, so each must hold an entry for every
        // piggy level.
        skeletonAnimation_Pig.initialSkinName = skinsPig[levelPig].skinName;
        // The skin is set as the initial skin before the forced re-initialize, and again on the
        // rebuilt skeleton.
        skeletonAnimation_Pig.Initialize(true);
        Spine.Skeleton skeleton = skeletonAnimation_Pig.Skeleton;
        skeleton.SetSkin(skinsPig[levelPig].skinName);

        float percentRememberValue = Singleton<PiggyController>.Instance.rememberValuPercent;
        valueReward_Text.text = "" + Singleton<PiggyController>.Instance.dataPiggy[levelPig].gemValue.ToString();

        float percentValue = DataController.instance.PiggyProfile.CurrentPercentToReward;
        // The animation follows the current percent, while the bar below follows the remembered
        // one.
        if (percentValue >= 100)
        {
            skeletonAnimation_Pig.AnimationState.ClearTrack(0);
            skeletonAnimation_Pig.AnimationState.SetAnimation(0, cheerAnim, true);
        }
        else
        {
            skeletonAnimation_Pig.AnimationState.ClearTrack(0);
            skeletonAnimation_Pig.AnimationState.SetAnimation(0, idleAnim, true);
        }

        if (percentRememberValue >= 100)
        {
            percentCircle.gameObject.SetActive(true);
            float fillValue = percentCircle.fillAmount;
            // Fills the circle from its present amount to 1 over half a second.
            DOTween.To(() => fillValue, x => fillValue = x, 1, .5f).OnUpdate(() => {
                percentCircle.fillAmount = fillValue;
            });
            rectTransValue.sizeDelta = new Vector2(rectTransValue.sizeDelta.x, 270);
        }
        else
        {
            percentCircle.gameObject.SetActive(false);
            percentCircle.fillAmount = 0;
            // For example, 50 percent gives height 130. The full case uses 270 instead of 260.
            rectTransValue.sizeDelta = new Vector2(rectTransValue.sizeDelta.x, percentRememberValue * 2.6f);
        }
    }

    public void Show()
    {
        float percentValue = DataController.instance.PiggyProfile.CurrentPercentToReward;
        speedUpPercent = 500f;

        // There is nothing to animate when the bar was already full and the percent is unchanged.
        if(Singleton<PiggyController>.Instance.rememberValuPercent == percentValue &&
            Singleton<PiggyController>.Instance.rememberValuPercent >= 100)
        {
            return;
        }

        if (percentValue >= 100)
        {
            float value = rectTransValue.sizeDelta.y;
            // The duration scales with the distance. For example, going from 130 to 270 at 500
            // units per second takes 0.28 seconds.
            float time = Mathf.Abs(270 - value) / speedUpPercent;
            DOTween.To(() => value, x => value = x, 270, time).OnUpdate(() =>
            {
                rectTransValue.sizeDelta = new Vector2(rectTransValue.sizeDelta.x, value);
            }).OnComplete(() =>
            {
                percentCircle.fillAmount = 0;
                percentCircle.gameObject.SetActive(true);
                float fillValue = 0;
                DOTween.To(() => fillValue, x => fillValue = x, 1, .5f).OnUpdate(() => {
                    percentCircle.fillAmount = fillValue;
                });
            });
        }
        else
        {
            percentCircle.gameObject.SetActive(false);
            float value = rectTransValue.sizeDelta.y;
            float time = Mathf.Abs(percentValue * 2.6f - value) / speedUpPercent;
            DOTween.To(() => value, x => value = x, percentValue * 2.6f, time).OnUpdate(() =>
            {
                rectTransValue.sizeDelta = new Vector2(rectTransValue.sizeDelta.x, value);
            });
        }
    }
}
