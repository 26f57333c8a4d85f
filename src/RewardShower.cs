/*
 * One reward of the mission and job panels: the reward's icon with its amount. It shows a reward
 * the way RewardElement does.
 */
using UnityEngine;

public class RewardShower : RewardElement
{
    public void InitState(Sprite sprReward, string amount)
    {
        InitData(sprReward, amount);
    }
}
