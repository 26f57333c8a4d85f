/*
 * Shows pending level-ups one at a time. The number of levels not yet shown is stored in
 * PlayerPrefs, and a coroutine walks through them from oldest to newest. For each level it updates
 * the view, grants the reward, logs it, and applies any bonus unlock, then pauses one second
 * before the next. The remaining count is written before each reward is granted, so a restarted
 * coroutine continues from the next level instead of repeating one. SkipShow lets the view jump
 * ahead and then restarts the coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LevelUpController : AbsExtraScreenController
{
	private LevelUpView levelUpView;
	private Coroutine coShowLevel;

	private int levelOwe;
	private int levelShowing;

	public override void InitConstant ()
	{
		levelUpView = GetComponent<LevelUpView>();
		levelUpView.InitConstant(this);
		base.InitConstant();

        InitState();
    }

    public override void InitState()
    {
        base.InitState();
        levelUpView.SetButtonSkipState(true);
        // Any running show is stopped first so that two coroutines never consume the same pending
        // count.
        if (coShowLevel != null)
        {
            StopCoroutine(coShowLevel);
        }
        coShowLevel = StartCoroutine(IShowLevel());
    }

	IEnumerator IShowLevel()
	{
		yield return null;
       
            levelOwe = PlayerPrefs.GetInt("AmountLevelOwe", 0);
            int currentPlayerLevel = dataController.UserProfile.dataPlayer.level;
			

            while (levelOwe > 0)
			{
				// Example: a player at level 10 with 3 pending sees levels 10 - 3 + 1 = 8, then 9,
				// then 10, as the count drops after each one.
				levelShowing = currentPlayerLevel - levelOwe + 1;
				levelOwe--;
				FunctionHelper.ShowDebug("Owe :" + levelOwe);
				PlayerPrefs.SetInt("AmountLevelOwe", levelOwe);
				levelUpView.InitState(levelShowing, dataController.dataInput.listUserExps);
				// listUserExps is zero-based, so the entry for level n is at index n - 1.
				UserExp expLevelUp = dataController.dataInput.listUserExps[levelShowing - 1];
				JobBasicReward reward = expLevelUp.GetAvailableReward();
                dataController.UserProfile.UpdateReward(reward.TypeReward, reward.quantity);
                switch (reward.TypeReward)
                {
                    case TypeGift.COIN:
                        Analystics.LogEarnCoin(ReasonEarnCoin.level_up, reward.quantity);
                        break;
                    case TypeGift.DIAMOND:
                        Analystics.LogEarnGem(ReasonEarnGem.level_up, reward.quantity);
                        break;
                    case TypeGift.GOLD_CASH:
                        Analystics.LogEarnGear(ReasonEarnGear.level_up, reward.quantity);
                        break;
                }
                if (expLevelUp.typeRewardBonus != LevelUpRewardType.NONE)
                {
                    switch (expLevelUp.typeRewardBonus)
                    {
                        case LevelUpRewardType.UNLOCK_CAR:
                        // The bonus id is queued before the unlock panel is opened, so it is
                        // already waiting in the queue when the panel shows.
                        UnlockNewCarController.queueIDFeverOpen.Enqueue(expLevelUp.idBonusUnlock);
                        EventMainMenuManager.instance.OnClickOpenExtraPanel((int) ExtraScreenNameType.UNLOCK_NEW_CAr,
                            false);
						break;
                        case LevelUpRewardType.UNLOCK_MISSION:
                        // Missions are activated only once; later mission bonuses leave the flag
                        // as it is.
                        if (!dataController.UserProfile.dataPlayer.isActiveMission)
                        {
                            dataController.UserProfile.UpdateActiveMission();
                        }
                        break;
                        case LevelUpRewardType.UNLOCK_FEVER:
                        // lưu id đấy để sử dụng và cái panel fever cho ngay thôi.
                        // update mới : nhưng không active để chờ song mới active cho user sử dụng
                        dataController.UserProfile.UnlockPickUp(expLevelUp.idBonusUnlock);
                        UnlockFeverController.queueIDFeverOpen.Enqueue(expLevelUp.idBonusUnlock);
						EventMainMenuManager.instance.OnClickOpenExtraPanel((int) ExtraScreenNameType.UNLOCK_FEVER, false);
						break;
                    }
                }
				// Each level stays on screen for one second before the next one is processed.
				yield return Yielders.Get(1f);
			}
			
			// Skipping is turned off once every pending level has been shown, and PlayerPrefs.Save
			// writes the final zero count to storage.
			levelUpView.SetButtonSkipState(false);
			PlayerPrefs.Save();
	}

	public void SkipShow()
	{
		// With nothing pending, skipping does nothing and the finished state is kept.
		if (levelOwe == 0)
		{
			return;
		}
		if (coShowLevel != null)
		{
			StopCoroutine(coShowLevel);
		}
		// The view receives the zero-based index of the level being shown. The coroutine then
		// restarts and reads the remaining count from PlayerPrefs, so the one-second wait for the
		// current level is cut short.
		levelUpView.SkipShow(levelShowing - 1);
		coShowLevel = StartCoroutine(IShowLevel());
	}
}
