using UnityEngine;

/// <summary>
/// danh cho player trinh do 15 cap co the hien offer 3
/// </summary>
public class VideoRewardOffer3 : DataVideoReward
{
	public const int LEVEL_EXP_CAN_SHOW = 15;

	public override bool CanShow()
	{
		if (base.CanShow() && DataController.instance.UserProfile.dataPlayer.level > LEVEL_EXP_CAN_SHOW)
		{
			return true;
		}

		return false;
	}

}
