/*
 * Fills the upgrade-finished panel for a piggy level: a one-based level label, the reward value,
 * the cooldown followed by HR, and that level's Spine skin. levelPig is zero-based, so 2 shows
 * LV.3 and uses skinsPig[2].
 */
using UnityEngine;
using UnityEngine.UI;
using Spine;
using Spine.Unity;

public class PiggyUpgradeDoneView : MonoBehaviour
{
    public SkeletonGraphic skeletonAnimation_NewPig;
    public NameSkinPiggy[] skinsPig;
    public Text level_Txt;
    public Text valueReward_Txt;
    public Text coolDown_Txt;

    public void Show(int levelPig, float valueReward, float coolDown)
    {
        level_Txt.text = "LV." + (levelPig + 1);
        valueReward_Txt.text = "" + valueReward;
        coolDown_Txt.text = "" + coolDown + " HR";
        skeletonAnimation_NewPig.initialSkinName = skinsPig[levelPig].skinName;
        skeletonAnimation_NewPig.Initialize(true);
        Spine.Skeleton skeleton = skeletonAnimation_NewPig.Skeleton;
        skeleton.SetSkin(skinsPig[levelPig].skinName);
    }
}
