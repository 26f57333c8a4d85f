/*
 * One stage card on the boss map. InitConstant registers two animation clips under fixed names,
 * shows only the skeleton whose index matches the zone, and fills in the boss, map and reward
 * texts. InitStateComplete then switches the played, unlocked and locked panels and plays the
 * matching animation. The coin and gem text positions are exposed to the viewer.
 */
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;

public class MapElement : MonoBehaviour
{
	[SerializeField]
	private SkeletonGraphic[] skeletonMap;
	[SerializeField]
	private Image imgBossAvatar;
	[SerializeField]
	private Text txtBossName;
	[SerializeField]
	private Text txtRepGot;
	[SerializeField]
	private Text txtCoinReward;
	[SerializeField]
	private Text txtGemReward;
	[SerializeField]
	private Text txtMapName;

	[SerializeField]
	private GameObject objUnlockPanel;
	[SerializeField]
	private GameObject objLockPanel;
	[SerializeField]
	private GameObject objPlayedPanel;

	private Animation animations;
	[SerializeField]
	private AnimationClip animationClipStageComplete;
	[SerializeField]
	private AnimationClip animationClipUnlockNewStages;

	private const string stringAnimStageComplete = "Map_element_stage_complete";
	private const string stringAnimUnlockNewStage = "Map_element_unlock_new_stage";

	public void InitConstant(int indexAvatar, Sprite bossAvatar, string bossName, string mapName
	                         , string amountRep, string amountCoin, string amountGem)
	{
		animations = GetComponent<Animation>();
		// The clips are registered under the constant names so that SetCompleteAnim and
		// SetUnlockAnim can play them by name.
		animations.AddClip(animationClipStageComplete, stringAnimStageComplete);
		animations.AddClip(animationClipUnlockNewStages, stringAnimUnlockNewStage);
		for (int i = 0; i < skeletonMap.Length; i++)
		{
			// An index outside the array leaves every skeleton hidden.
			if (i == indexAvatar)
			{
				skeletonMap[i].gameObject.SetActive(true);
			}
			else
			{
				skeletonMap[i].gameObject.SetActive(false);
			}
		}
		imgBossAvatar.sprite = bossAvatar;
		txtBossName.text = bossName;
		txtMapName.text = mapName;
		txtRepGot.text = amountRep;
		txtCoinReward.text = amountCoin;
		txtGemReward.text = amountGem;
	}

	public void SetChooseState(bool isBeChoose)
	{

	}

	/// <summary>
	/// A completed stage shows the lock panel and hides the unlock panel. Because a completed stage
	/// is also a played one, both animations start, and the complete animation, played last,
	/// replaces the unlock one on the same layer.
	/// </summary>
	public void InitStateComplete(bool isPlayed, bool isComplete)
	{
		objPlayedPanel.SetActive(isPlayed);
		objUnlockPanel.SetActive(!isComplete);
		objLockPanel.SetActive(isComplete);
		if (isPlayed)
		{
			SetUnlockAnim();
		}
		if (isComplete)
		{
			SetCompleteAnim();
		}
	}

	public Vector3 GetPositionCoin()
	{
		return txtCoinReward.transform.position;
	}

	public Vector3 GetPositionGem()
	{
		return txtGemReward.transform.position;
	}

	public void SetCompleteAnim()
	{
		animations.Play(stringAnimStageComplete);
	}

	public void SetUnlockAnim()
	{
		animations.Play(stringAnimUnlockNewStage);
	}
}
