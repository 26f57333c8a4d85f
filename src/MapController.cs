using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// Boss map panel. InitConstant builds the viewer from the boss levels and avatars and locks maps
/// past the player's levelBoss. InitState pays a reward only when ResultCollection flags a defeated
/// boss: coins and gems from the current level's data, each with a currency fly effect. It then
/// advances levelBoss, rerolls the rival and updates the viewer and listeners.
/// </summary>
public class MapController : AbsExtraScreenController
{
    private MapViewer mapViewer;
    private List<LevelBossData> listMapsData;
    public override void InitConstant()
    {
        base.InitConstant();
        listMapsData = dataController.dataInput.listLevelBoss;
        mapViewer = GetComponent<MapViewer>();
        mapViewer.InitConstant(listMapsData, dataController.dataResource.listAvatarBoss);
        int currentLevelBoos = dataController.UserProfile.dataPlayer.levelBoss;
        mapViewer.UpdateStateLockMap(currentLevelBoos);
        InitState();
    }
    /// <summary>
    /// Init current state of the panel
    /// </summary>
    public override void InitState()
    {
        base.InitState();
        if (!ResultCollection.Instance.hasDefeatedBoss) return;
        // The flag is cleared at once so that opening the panel again cannot pay the same reward
        // twice.
        ResultCollection.Instance.hasDefeatedBoss = false;//Mark as used
        int currentLevelBoos = dataController.UserProfile.dataPlayer.levelBoss;
        // The reward is read with levelBoss before UpdateLevelBoss runs, so levelBoss must be
        // below the length of listLevelBoss.
        LevelBossData dataBoss = dataController.dataInput.listLevelBoss[currentLevelBoos];
        dataController.UserProfile.UpdateCoin(dataBoss.coinReward);
        dataController.SpawnCurrency(dataController.dataResource.listIconReward[(int)TypeGift.COIN], dataController.dataResource.listFxIconReward[(int)TypeGift.COIN], mapViewer.GetCoinTransIndex(currentLevelBoos), EventGlobalManager.Instance.OnGetRewardTransform(TypeGift.COIN).position, 3);
        dataController.UserProfile.UpdateDiamond(dataBoss.gemReward);
        dataController.SpawnCurrency(dataController.dataResource.listIconReward[(int)TypeGift.DIAMOND], dataController.dataResource.listFxIconReward[(int)TypeGift.DIAMOND], mapViewer.GetGemTransIndex(currentLevelBoos), EventGlobalManager.Instance.OnGetRewardTransform(TypeGift.DIAMOND).position, 3);
        dataController.UserProfile.UpdateLevelBoss();
        RivalManager.Instance.RandomRival();
        mapViewer.UpdateNewLevelBoss(dataController.UserProfile.dataPlayer.levelBoss);
        EventMainMenuManager.instance.OnNewMapUpdate();
        // The rate prompt is skipped during the first-time tutorial.
        if (!MainMenuTutorialManager.IsFirstTimeTutorial)
        {
            DataController.instance.rateController.Show();
        }

    }
}
