/*
 * Process-wide relay for events that outlive a single scene. Listeners assign the public delegate
 * fields, and each On method calls its delegate only when one is set. The instance is created
 * lazily on first access, and the private constructor keeps it the only one.
 */
using System;
using UnityEngine;

public class EventGlobalManager
{
	private EventGlobalManager()
	{
		
	}
	private static EventGlobalManager instance = null;

	public static EventGlobalManager Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new EventGlobalManager();
			}

			return instance;
		}
	}

	public SimpleMethod delegateExtraScreenClose;
	public SimpleMethod delegateMissionChange;
	
	public MethodWithBool delegateSetStateCounterEnergy;
	public MethodWithTimeSpan delegateOnCounterShow;
	public Action<AdsType, ShowResult> OnCompletedShowVideoReward;
	
	/// <summary>
	/// When several handlers are combined, the caller receives only the last handler's Transform.
	/// </summary>
	public GetTransform delegateGetRewardTrans;
	
	public void OnExtraScreenClose()
	{
		if (delegateExtraScreenClose != null)
		{
			delegateExtraScreenClose();
		}
	}

	public void OnCounterShow(TimeSpan timeSpan)
	{
		if (delegateOnCounterShow != null)
		{
			delegateOnCounterShow(timeSpan);
		}
	}
	
	public Transform OnGetRewardTransform(TypeGift typeGift)
	{
		if (delegateGetRewardTrans != null)
		{
			return delegateGetRewardTrans(typeGift);
		}

		// With no listener the caller gets null and must handle it.
		return null;
	}

	public void OnStateCounterEnergyChange(bool isShow)
	{
		if (delegateSetStateCounterEnergy != null)
		{
			delegateSetStateCounterEnergy(isShow);
		}
	}

	public void OnMissionChange()
	{
		if (delegateMissionChange != null)
		{
			delegateMissionChange();
		}
	}

	public delegate void SimpleMethod();
	public delegate void MethodWithBool(bool isBool);
	public delegate void MethodWithTimeSpan(TimeSpan timeSpan);
	public delegate Transform GetTransform(TypeGift giftType);
}
