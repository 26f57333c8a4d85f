/*
 * Base for special-offer screens that returns default answers for subclasses to override: never
 * allowed to show, pack id and index 0, the level-based pack lookups -1, and a one-minute
 * countdown.
 */
using System;

public class AbsSpecialOfferController : AbsExtraScreenController
{
	public virtual bool IsAllowShow()
	{
		return false;
	}

	public virtual void SetCurrentIndex()
	{
	}

	public virtual int GetIdPack()
	{
		return 0;
	}

	public virtual int GetIndexPack()
	{
		return 0;
	}

	public virtual int GetIndexSpecialPackByLevel()
	{
		return -1;
	}

	public virtual int GetIdSpecialPackByLevel()
	{
		return -1;
	}

	public virtual TimeSpan GetTimeSpanCountDown()
	{
		return new TimeSpan(0, 1, 0);
	}

	public IndexExtraUIObject indexUI;
}
