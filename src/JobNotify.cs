/*
 * Counts job-tab notifications and reports them through OnChangeStateNotify. Each tracked type
 * whose job slot is still available has its stored value read as an index into listJobs, and it
 * counts when that job is done. A completed active mission adds one more.
 */
using UnityEngine;

public class JobNotify : BaseNotify
{
	protected override void UpdateAllData()
	{
		int notifyCount = 0;
		int indexJob = 0;
		for (int i = 0; i < typeShows.Length; i++)
		{
			if (GetAvailableJob(i))
			{
				// The tracked quantity is used directly as the job index, cast from long to int.
				indexJob = (int)dataController.UserProfile.GetQuantitySimpleData(typeShows[i]);
				DataJob dataJob = dataController.dataInput.listJobs[indexJob];
				if (dataJob.IsDoneJob())
				{
					notifyCount++;
				}
			}
		}
		if (IsDoneMission())
		{
			notifyCount++;
		}
		if (OnChangeStateNotify != null)
		{
			OnChangeStateNotify(notifyCount);
		}
	}

	protected override void UpdateData(USER_DATA_SIMPLE typeShow)
	{
		base.UpdateData(typeShow);
		// Besides the base handling, only a change to typeMissionShow triggers a full recount.
		if (typeShow != typeMissionShow)
		{
			return;
		}
		UpdateAllData();
	}

	private bool IsDoneMission()
	{
		// The -1 checks rule out having no current mission and having no known target amount
		// before the progress is compared.
		return dataController.UserProfile.dataPlayer.isActiveMission && dataController.UserProfile.dataPlayer.currentIndexMission != -1 && dataController.GetAmountNeededMissionCollection() != -1 && dataController.UserProfile.dataPlayer.currentMissionAmountCollection >= dataController.GetAmountNeededMissionCollection();
	}

	private bool GetAvailableJob(int index)
	{
		string key = string.Format("keyAvailableJob{0}", index);
		// A slot counts as available while its key, such as keyAvailableJob0 for slot 0, is unset
		// or 0.
		return PlayerPrefs.GetInt(key, 0) == 0;
	}

	public USER_DATA_SIMPLE typeMissionShow;
}
