/*
 * Fills an Image to show experience progress toward the next level.
 */
using UnityEngine;
using UnityEngine.UI;

public class SimpleShowExpProgress : SimpleDataUIShow {

    Image imgProgress;
    public override void Init(DataController dataController)
    {
        imgProgress = GetComponent<Image>();
        base.Init(dataController);
        // typeShow is set after base.Init, so the first refresh inside Init compares against the
        // serialized typeShow. Later events compare against EXP.
        typeShow = USER_DATA_SIMPLE.EXP;
    }

    protected override void UpdateData(USER_DATA_SIMPLE typeShow)
    {
        base.UpdateData(typeShow);
        if (this.typeShow != typeShow)
        {
            return;
        }
        int exp = (int)dataController.UserProfile.GetQuantitySimpleData(USER_DATA_SIMPLE.EXP);
        int reqExp = dataController.GetExpRequireToLevelUp();
        if (imgProgress != null)
        {
            // Float division: 30 of 120 gives 0.25, where integer division would give 0.
            imgProgress.fillAmount = (float)exp / (float)reqExp;
        }
    }
}
