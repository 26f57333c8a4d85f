/*
 * Label showing the quantity of its typeShow, shortened by Utils.RoundBigNumber.
 */
using UnityEngine.UI;

public class SimpleDataUIShowNormal : SimpleDataUIShow
{
    Text txtShowValue;

    public override void Init(DataController dataController)
    {
        // The Text is fetched before base.Init, because the first UpdateData call inside Init
        // already needs it.
        txtShowValue = GetComponent<Text>();
        base.Init(dataController);
    }

    protected override void UpdateData(USER_DATA_SIMPLE typeShow)
    {
        base.UpdateData(typeShow);
        // Changes to other data types leave the label untouched.
        if (this.typeShow != typeShow)
        {
            return;
        }
        if (txtShowValue != null)
        {
            string textShow = Utils.RoundBigNumber(dataController.UserProfile.GetQuantitySimpleData(typeShow));
            txtShowValue.text = textShow;
        }
    }
}
