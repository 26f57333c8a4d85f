/*
 * Shows the piggy progress bar on the menu icon, visible only in the collect-percent state, and
 * exposes a static instance so other code can push percent changes. Start snaps the bar to the
 * saved percent. Later calls to OnPercentToRewardChange tween the bar, and at 100 percent or more
 * run it to 270 and then fill the circle. Awake sets the instance and OnDestroy clears it, so
 * callers see null when no icon exists.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class PiggyIconValue : MonoBehaviour
{
    public static PiggyIconValue instance;

    [Header("UI")]
    public GameObject content;
    public RectTransform rectTransValue;
    public Image percentCircle;
    private float speedUpPercent = 5f;

    private void Awake()
    {
        instance = this;
    }

    void Start()
    {
        StatePiggy statePiggy = Singleton<PiggyController>.Instance.GetStatePiggy();
        if (statePiggy == StatePiggy.PiggyCollectPercent)
        {
            ActiveContent(true);
        }
        else
        {
            ActiveContent(false);
        }

        OnPercentToRewardChange(DataController.instance.PiggyProfile.CurrentPercentToReward, true);
    }

    public void ActiveContent(bool isActive)
    {
        content.SetActive(isActive);
    }

    public void OnPercentToRewardChange(float percent, bool isStart = false)
    {
        // The tween speed in height units per second, used by both animated branches.
        speedUpPercent = 200;
        // With isStart the bar snaps to the value without a height tween, as when the icon first
        // appears.
        if (isStart)
        {
            if (percent >= 100)
            {
                percentCircle.gameObject.SetActive(true);
                float fillValue = percentCircle.fillAmount;
                DOTween.To(() => fillValue, x => fillValue = x, 1, .5f).OnUpdate(() => {
                    percentCircle.fillAmount = fillValue;
                });
                rectTransValue.sizeDelta = new Vector2(rectTransValue.sizeDelta.x, 270);
            }
            else
            {
                percentCircle.gameObject.SetActive(false);
                percentCircle.fillAmount = 0;
                // For example, 40 percent sets height 104.
                rectTransValue.sizeDelta = new Vector2(rectTransValue.sizeDelta.x, percent * 2.6f);
            }
        }
        else
        {
            if (percent >= 100)
            {
                float value = rectTransValue.sizeDelta.y;
                // For example, going from 104 to 270 at 200 units per second takes 0.83 seconds.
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
                // The distance is absolute, so a lower percent shrinks the bar over the same kind
                // of duration.
                float time = Mathf.Abs(percent * 2.6f - value) / speedUpPercent;
                DOTween.To(() => value, x => value = x, percent * 2.6f, time).OnUpdate(() =>
                {
                    rectTransValue.sizeDelta = new Vector2(rectTransValue.sizeDelta.x, value);
                });
            }
        }
    }

    private void OnDestroy()
    {
        instance = null;
    }
}
