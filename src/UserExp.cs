/*
 * One row of the level table (DataInputController.listUserExps, by level): the exp needed to pass
 * it, the rewards of reaching it and an optional unlock (a car id or an IdPickUp). The reward given
 * is the first one that is of use to the player: a fuel reward is passed over while energy is
 * unlimited, and when every reward is fuel the first one is given (JobBasicReward.TypeReward then
 * turns it into gems).
 */
using UnityEngine;

[CreateAssetMenu(menuName = "DataGame/UserExp", fileName = "UserExp_1.asset")]
public class UserExp : ScriptableObject
{
    public int expRequire;

    public JobBasicReward[] listRewards;

    public LevelUpRewardType typeRewardBonus;

    public int idBonusUnlock;

    public JobBasicReward GetAvailableReward()
    {
        bool isUnlimitedEnergy = DataController.instance.UserProfile.dataPlayer.isUnlimitedEnergy;
        for (int i = 0; i < listRewards.Length; i++)
        {
            if (isUnlimitedEnergy && listRewards[i].typeReward == TypeGift.FUEL) continue;
            return listRewards[i];
        }
        return listRewards[0];
    }
}
