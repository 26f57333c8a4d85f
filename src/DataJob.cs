/*
 * Job definitions and their rewards. A DataJob reads the player's progress for its targetJob from
 * UserProfile, compares it with request and formats JobBase text. JobBasicReward scales its
 * quantity by player level and reports fuel as diamonds when the player has unlimited energy.
 */
using System;
using UnityEngine;

[Serializable]
public struct JobBasicReward
{
	public TypeGift typeReward;

	public int quantity;

	public float[] factorFollowLevel;

	public TypeGift TypeReward
	{
		get
		{
			// Only the reported type changes; Quantity still returns the fuel amount.
			if (DataController.instance.UserProfile.dataPlayer.isUnlimitedEnergy && typeReward == TypeGift.FUEL)
			{
				return TypeGift.DIAMOND;
			}
			return typeReward;
		}
	}

	public int Quantity
	{
		get
		{
			if (factorFollowLevel.Length == 0)
			{
				return quantity;
			}
			// Levels index the table from 1: level 1 uses factorFollowLevel[0], and any level at
			// or beyond the table length uses its last entry.
			int level = DataController.instance.UserProfile.dataPlayer.level;
			if (level >= factorFollowLevel.Length)
			{
				return (int)(quantity * Math.Round(factorFollowLevel[factorFollowLevel.Length - 1], 1));
			}
			// The factor is rounded to one decimal and the product truncated, e.g. quantity 10
			// with a factor of 1.34 at level 2 gives 10 × 1.3 = 13.
			return (int)(quantity * Math.Round(factorFollowLevel[level - 1], 1));
		}
	}
}
[CreateAssetMenu(menuName = "DataGame/Jobs", fileName = "Job_1.asset")]
public class DataJob : ScriptableObject
{
	public int idJob;

	public IdJobBase targetJob;

	public JobDifficultType difficult;

	public int request;

	public JobBasicReward[] jobReward;

	public bool canEnable;

	public virtual string descriptionJob
	{
		get
		{
			// HASH_ID_JOB_BASE maps the enum's integer value to a position in listJobBase; request
			// fills the {0} slot of the template.
			int indexJobBase = DataConfig.HASH_ID_JOB_BASE[(int)targetJob];
			JobBase jobBase = DataController.instance.dataInput.listJobBase[indexJobBase];
			return string.Format(jobBase.descriptionJob, request);
		}
	}

	public virtual string titleJob
	{
		get
		{
			int indexJobBase = DataConfig.HASH_ID_JOB_BASE[(int)targetJob];
			JobBase jobBase = DataController.instance.dataInput.listJobBase[indexJobBase];
			return string.Format(jobBase.titleJob, request);
		}
	}

	public bool IsDoneJob()
	{
		// The counter is keyed only by targetJob, so every job with the same target reads the same
		// progress.
		return DataController.instance.UserProfile.GetQuantityJob((int)targetJob) >= request;
	}

	public string GetProcess()
	{
		int quantityJob = DataController.instance.UserProfile.GetQuantityJob((int)targetJob);
		// Shows progress such as "3/10" until request is reached, then the localized done label.
		if (quantityJob < request)
		{
			return $"{quantityJob}/{request}";
		}
		return Localization.Get(KeyLocalizationConfig.job_lb_done.ToString());
	}
}
