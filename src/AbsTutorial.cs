/*
 * Base for dialogue tutorials. InitConstant resets the talk counter and shows the first line, and
 * each ShowTalk passes the current index to OnTalkToIndex before advancing it, so OnTalkToIndex
 * sees 0 for the first line.
 */
using UnityEngine;

public class AbsTutorial : AbsExtraScreenController
{
	public override void InitConstant()
	{
		base.InitConstant();
		indexTalk = 0;
		ShowTalk();
	}

	protected virtual void ShowTalk()
	{
		OnTalkToIndex(indexTalk);
		indexTalk++;
	}

	protected virtual void OnTalkToIndex(int index)
	{
	}

	[SerializeField]
	protected string[] listTalk;

	protected int indexTalk;
}
