/*
 * Draws the level-up screen's circular progress ring, which covers ten levels. InitState sets the
 * level label and starts a coroutine that moves the fill forward by one tenth, calling
 * PercentChange and IncreasePercent each frame. On the first call, or when a new block of ten
 * begins, it also lays the level numbers and reward icons out on arcs between minAngle and
 * maxAngle. When the animation ends, it ticks the slot just reached, plays effects and flies the
 * reward's currency icons toward their counter.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LevelUpView : MonoBehaviour
{
    [SerializeField]
    [Range(0, 360)]
    [Header("Angle start progress")]
    private float minAngle;
    [SerializeField]
    [Range(0, 360)]
    [Header("Angle end progress")]
    private float maxAngle;
    [SerializeField]
    private Image fillPercent;
    [SerializeField]
    private RectTransform itemRunFollow;
    [SerializeField]
    private float radiusFiller = 215;
    [SerializeField]
    private float radiusNumber = 185;
    [SerializeField]
    private Text[] listTextNumber;
    [SerializeField]
    private float radiusRewardElement = 215;
    [SerializeField]
    private RewardElement[] listElements;

    [SerializeField]
    private Text txtlevelShow;

    [SerializeField]
    private Button btnSkip;
    [SerializeField]
    private Button btnSkip2;
    [SerializeField]
    private Button btnBack;
    [SerializeField]
    private ParticleSystem objFxLevelUpOne;
    [SerializeField]
    private ParticleSystem objFxLevelUpTwo;

    /// <summary>
    /// Reward for the level being shown; it is read when the fill animation finishes.
    /// </summary>
    private JobBasicReward basicReward;
    /// <summary>
    /// Ring slot, from 0 to 9, that the current fill animation completes. InitState sets it from
    /// the level minus two.
    /// </summary>
    private int modCurrentLevel;

    /// <summary>
    /// Turns true after the first InitState. Later calls then redraw the ring only at the start of
    /// each block of ten.
    /// </summary>
    private bool isInit = false;
    /// <summary>
    /// Run once. It keeps the controller and routes both skip buttons to it.
    /// </summary>
    public void InitConstant(LevelUpController controller)
    {
        this.controller = controller;
        btnSkip.onClick.AddListener(OnClickSkipButton);
        btnSkip2.onClick.AddListener(OnClickSkipButton);
    }

    public void InitState(int currentLevel, List<UserExp> listReward)
    {
        // Example: level 12, or the first call, forces a full redraw; level 15 only animates.
        bool isForceUI = currentLevel % 10 == 2 || !isInit;
        txtlevelShow.text = currentLevel.ToString();
        // Uses the unshifted level, so level 15 reads listReward[14].
        basicReward = listReward[currentLevel - 1].GetAvailableReward();
        // Level 15 becomes 13 here. That gives slot 3, a fill from 30 to 40 percent, and a
        // numberStart of 10 below.
        currentLevel -= 2;
        modCurrentLevel = currentLevel % 10;
        int startPercent = modCurrentLevel * 100 / 10;
        int percent = (modCurrentLevel + 1) * 100 / 10;
        // Only one fill animation runs at a time; a new call replaces the running one.
        if (coRefresh != null) StopCoroutine(coRefresh);
        coRefresh = StartCoroutine(I_IncreasePercent(startPercent, percent));
        if (!isForceUI) return;
        // First level of the current block of ten. For example, 13 gives 10, so the labels read
        // 11, 12 and so on.
        int numberStart = (currentLevel / 10) * 10;
        Vector2 pos = new Vector2();
        float x = 0;
        float y = 0;
        for (int i = 0; i < listTextNumber.Length; i++)
        {
            // Labels are spaced evenly and run clockwise from -minAngle to -maxAngle degrees. The
            // step is the arc divided by the label count less one, so the first label sits at
            // minAngle and the last at maxAngle.
            x = radiusNumber * Mathf.Cos(((-i * ((maxAngle - minAngle) / (listTextNumber.Length - 1))) - minAngle) / 180 * Mathf.PI);
            y = radiusNumber * Mathf.Sin(((-i * ((maxAngle - minAngle) / (listTextNumber.Length - 1))) - minAngle) / 180 * Mathf.PI);
            pos.x = x;
            pos.y = y;
            listTextNumber[i].GetComponent<RectTransform>().localPosition = pos;
            listTextNumber[i].text = (numberStart + i + 1).ToString();

        }

        Sprite spriteIcon = null;

        for (int i = 0; i < listElements.Length; i++)
        {
            // Reward icons use the same step but start one step further along, so element i sits
            // beside label i+1.
            x = radiusRewardElement * Mathf.Cos(((-(i + 1) * ((maxAngle - minAngle) / (listTextNumber.Length - 1))) - minAngle) / 180 * Mathf.PI);
            y = radiusRewardElement * Mathf.Sin(((-(i + 1) * ((maxAngle - minAngle) / (listTextNumber.Length - 1))) - minAngle) / 180 * Mathf.PI);
            pos.x = x;
            pos.y = y;
            listElements[i].GetComponent<RectTransform>().localPosition = pos;
            int indexRewardCurrencyElement = numberStart + i + 1;
            // Levels at or below the shifted level show a tick instead of their reward.
            if (indexRewardCurrencyElement <= currentLevel)
            {
                spriteIcon = DataController.instance.dataResource.spriteTick;
                listElements[i].SetNotReceived(spriteIcon);
            }
            else
            {
                // Levels past the end of the reward list show a placeholder icon.
                if (indexRewardCurrencyElement >= listReward.Count)
                {
                    spriteIcon = DataController.instance.dataResource.spriteDunno;
                    listElements[i].SetNotReceived(spriteIcon);
                    continue;
                }
                UserExp element = listReward[indexRewardCurrencyElement];
                // Plain rewards use their reward type's icon and show a quantity. Unlock rewards
                // pick an icon by what they unlock and show the localized unlock word instead.
                if (element.typeRewardBonus == LevelUpRewardType.NONE)
                {
                    spriteIcon = DataController.instance.dataResource.listIconReward[(int)element.GetAvailableReward().TypeReward];
                }
                else
                {
                    switch (element.typeRewardBonus)
                    {
                        case LevelUpRewardType.UNLOCK_CAR:
                            int index = DataConfig.HASH_ID_VEHICLE[element.idBonusUnlock];
                            spriteIcon = DataController.instance.dataResource.listIconCarLevelUp[index];
                            break;
                        case LevelUpRewardType.UNLOCK_FEVER:
                            switch ((IdPickUp)element.idBonusUnlock)
                            {
                                case IdPickUp.FEVER_1:
                                    spriteIcon = DataController.instance.dataResource.sprFever;
                                    break;
                                case IdPickUp.FEVER_2:
                                    spriteIcon = DataController.instance.dataResource.sprFever2;
                                    break;
                            }
                            break;
                        case LevelUpRewardType.UNLOCK_MISSION:
                            spriteIcon = DataController.instance.dataResource.sprMission;
                            break;
                        case LevelUpRewardType.UNLOCK_PIGGY:
                            spriteIcon = DataController.instance.dataResource.sprPiggy;
                            break;
                    }
                }
                listElements[i].InitData(spriteIcon, element.typeRewardBonus == LevelUpRewardType.NONE ? element.GetAvailableReward().quantity.ToString() : Localization.Get(KeyLocalizationConfig.commond_unlock.ToString()));
            }
        }

        if (!isInit)
        {
            isInit = true;
        }
    }

    /// <summary>
    /// Ticks the ring slot for levelSkip, mapping it to 1..10 with multiples of ten on the last
    /// slot. For example, 7 gives slot 7, 23 gives 3 and 20 gives 10.
    /// </summary>
    public void SkipShow(int levelSkip)
    {
        Sprite spriteTick = DataController.instance.dataResource.spriteTick;
        int indexRewardCurrencyElement = 0;
        if (levelSkip <= 10)
        {
            indexRewardCurrencyElement = levelSkip;
        }
        else
        {
            indexRewardCurrencyElement = levelSkip % 10;
            if (indexRewardCurrencyElement == 0)
            {
                indexRewardCurrencyElement = 10;
            }
        }
        listElements[indexRewardCurrencyElement - 1].SetNotReceived(spriteTick);
    }

    private void OnClickSkipButton()
    {
        controller.SkipShow();
    }

    private LevelUpController controller;

    /// <summary>
    /// Maps 0–100 percent onto the arc's share of a full turn. With minAngle 30 and maxAngle 330,
    /// 50 percent gives 30/360 + (300/360)*0.5 = 0.5.
    /// </summary>
    private void PercentChange(float percentValue)
    {
        float percent = percentValue / 100f;
        float _minAngle = minAngle / 360;
        float _maxAngle = maxAngle / 360;
        float anglePercent = _minAngle + (_maxAngle - _minAngle) * percent;
        IncreasePercent(anglePercent);
    }

    private Coroutine coRefresh;
    /// <summary>
    /// While skipping is offered, both skip buttons show and the back button is disabled; otherwise
    /// the reverse holds.
    /// </summary>
    public void SetButtonSkipState(bool state)
    {
        btnSkip.gameObject.SetActive(state);
        btnSkip2.gameObject.SetActive(state);
        btnBack.interactable = !state;
    }

    /// <summary>
    /// Advances 0.5 percent per frame. The step comes before the check, so going from 30 to 40
    /// takes 21 frames and ends drawn at 40.5.
    /// </summary>
    IEnumerator I_IncreasePercent(int startPercent, int percent)
    {
        float tempPercent = startPercent;
        // The slot is copied at the start and used for the tick below.
        int tempModCurrentLevel = modCurrentLevel;
        while (tempPercent <= percent)
        {
            tempPercent += 0.5f;
            PercentChange(tempPercent);
            yield return null;
        }
        listElements[tempModCurrentLevel].SetNotReceived(DataController.instance.dataResource.spriteTick);

        int index = (int)basicReward.TypeReward;
        Sprite sprReward = DataController.instance.dataResource.listIconReward[index];
        GameObject fx = DataController.instance.dataResource.listFxIconReward[index];
        // The icon count grows with the number of digits in the quantity: 250 has three digits, so
        // six icons fly.
        int amountOfCurrency = basicReward.quantity.ToString().Length * 2;
        objFxLevelUpOne.Play();
        objFxLevelUpTwo.Play();
        AudioAssistant.Shot("UI_levelUp_show");
        DataController.instance.SpawnCurrency(sprReward, fx, listElements[modCurrentLevel].transform.position, EventGlobalManager.Instance.OnGetRewardTransform(basicReward.TypeReward).position, amountOfCurrency);
    }
    /// <summary>
    /// percent is a fraction of a full turn. It sets the image fill and places the follower on a
    /// circle of radius radiusFiller. The y value is negated so the follower moves clockwise from
    /// the right, and its rotation matches.
    /// </summary>
    public void IncreasePercent(float percent)
    {
        fillPercent.fillAmount = percent;
        itemRunFollow.localPosition = new Vector3(radiusFiller * Mathf.Cos(percent * 2 * Mathf.PI), -(radiusFiller) * Mathf.Sin(percent * 2 * Mathf.PI), 0);
        itemRunFollow.localEulerAngles = new Vector3(0f, 0f, -percent * 360);
    }
}
