/*
 * Label that shows a stored value as text, taking its string form from the user profile.
 */
using UnityEngine.UI;

public class SimpleDataShowString : SimpleDataUIShow
{
    Text txtShow;

    public override void Init(DataController dataController)
    {
        txtShow = GetComponent<Text>();
        base.Init(dataController);
    }

    protected override void UpdateData(USER_DATA_SIMPLE typeShow)
    {
        base.UpdateData(typeShow);
        // The shared event fires for every data type, so changes to other types are ignored.
        if (this.typeShow != typeShow)
        {
            return;
        }
        string quantity = dataController.UserProfile.GetSimpleDataString(typeShow);
        if (txtShow != null)
        {
            txtShow.text = quantity;
        }
    }


}
