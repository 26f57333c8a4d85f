/*
 * Allows the offer when the base check passes and the play count is listed in timesCanShow. Past
 * the last listed value, it also allows every multiple of 10.
 */
using UnityEngine;

public class VideoRewardOffer4 : DataVideoReward
{
	public int[] timesCanShow;
	public override bool CanShow()
	{

		if (!base.CanShow())
			return false;

		int numberPlay = DataController.instance.UserProfile.dataPlayer.numberPlayInGame;
		for (int i = 0; i < timesCanShow.Length; i++)
		{
			if (numberPlay == timesCanShow[i])
				return true;
		}
		// Reads the last entry as the threshold, so timesCanShow needs at least one entry. With
		// {1,3,5}, a count of 20 shows the offer and 7 does not.
		if (numberPlay > timesCanShow[timesCanShow.Length - 1] && numberPlay % 10 == 0)
			return true;

		
		return false;
	}

}
