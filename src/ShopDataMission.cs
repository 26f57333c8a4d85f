/*
 * Mission shop asset holding localized chat, title and description from three keys, an NPC and an
 * item index, hoursWait, an Available flag, and MissionData entries, each pairing an
 * amountCollection with JobBasicReward rewards.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class MissionData
{
	public int amountCollection;

	public JobBasicReward[] listRewards;
}
[CreateAssetMenu(menuName = "DataShop/DataMission", fileName = "Mission_1.asset")]
public class ShopDataMission : AbsItemShop
{
	public string[] chatList
	{
		get
		{
			// A new one-element array is built on every read, so changing the returned array does
			// not affect the asset.
			return new string[1] { Localization.Get(keyLocalizationChat.ToString()) };
		}
		private set
		{
		}
	}

	public string tittle
	{
		get
		{
			return Localization.Get(keyLocalizationTitle.ToString());
		}
		private set
		{
		}
	}

	public string description
	{
		get
		{
			return Localization.Get(keyLocalizationDes.ToString());
		}
		private set
		{
		}
	}

	public NPCShowMission npcShow;

	public IndexMission itemMission;

	public int hoursWait;

	public bool Available;

	public KeyLocalizationConfig keyLocalizationChat;

	public KeyLocalizationConfig keyLocalizationTitle;

	public KeyLocalizationConfig keyLocalizationDes;

	public List<MissionData> listData;
}
