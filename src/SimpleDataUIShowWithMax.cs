/*
 * Label showing a value against its maximum as "current/max". For fuel it shows an infinity sign
 * when the player has unlimited energy.
 */
using UnityEngine;
using UnityEngine.UI;

public class SimpleDataUIShowWithMax : SimpleDataUIShow {

    Text txtShowValue;
    [SerializeField] USER_DATA_SIMPLE typeMax;

    public override void Init(DataController dataController)
    {
        txtShowValue = GetComponent<Text>();
        base.Init(dataController);
    }

    protected override void UpdateData(USER_DATA_SIMPLE typeShow)
    {
        base.UpdateData(typeShow);
        // The label redraws when either the shown type or typeMax changes, so a raised cap updates
        // the text too.
        if (this.typeShow != typeShow && typeMax != typeShow)
        {
            return;
        }
        if (this.typeShow == USER_DATA_SIMPLE.FUEL && dataController.UserProfile.dataPlayer.isUnlimitedEnergy)
        {
            if (txtShowValue != null)
            {
                txtShowValue.text = "∞";
            }
        }
        else
        {
            long current = dataController.UserProfile.GetQuantitySimpleData(this.typeShow);
            long max = dataController.UserProfile.GetQuantitySimpleData(typeMax);
            if (txtShowValue != null)
            {
                // With 3 fuel and a maximum of 5 the label reads "3/5". The value is not clamped,
                // so 7 of 5 shows "7/5".
                txtShowValue.text = string.Format("{0}/{1}", current, max);
            }
        }
        }
}
