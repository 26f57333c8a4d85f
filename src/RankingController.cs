/*
 * Fills and animates the rival ranking board. It reads the rival list and the current boss level
 * from the user profile, sends avatars, names and scores to RankingView, and places the player's
 * row by comparing RepMax with the rival scores. The previous rank is kept in PlayerPrefs so the
 * view can move the player from the old position to the new one, and every recalculation writes
 * the new rank back. InitState starts a coroutine that applies pending rival score changes one at
 * a time, pauses between them, re-sorts the list, and then saves the list to the profile. The rank
 * searches stop at the first rival whose score the given score meets or beats, so they rely on
 * listRival being ordered from highest score down.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RankingController : AbsMainMenuController
{
    private RankingView rankingView;
    private LevelBossData levelBoss;
    private List<RivalData> listRival;
    private int scoreBoss;
    private int rankingPlayer;

    /// <summary>
    /// PlayerPrefs key for the last shown player rank. The getter returns 0 if it was never saved.
    /// </summary>
    const string keyOldRanking = "StringKeyOldRank";

    int OldRankingPlayer
    {
        get
        {
            return PlayerPrefs.GetInt(keyOldRanking, 0);
        }
        set
        {
            PlayerPrefs.SetInt(keyOldRanking, value);
        }
    }

    
    public override void InitConstant()
    {
        rankingView = GetComponent<RankingView>();
        base.InitConstant();
        listRival = dataController.UserProfile.dataPlayer.listRivalData;
        int indexLevelBoss = dataController.UserProfile.dataPlayer.levelBoss;
        levelBoss = dataController.dataInput.listLevelBoss[indexLevelBoss];
        // -1 from GetScoreBoss means no stored score, and the level's configured bossScore is used
        // instead.
        scoreBoss = PlayerPrefManager.GetScoreBoss(indexLevelBoss); 
        if(scoreBoss == -1)
        {
            scoreBoss = levelBoss.bossScore;
        }
        // The view gets the rival count before the rows are filled, so SetDataRival indices 0 to
        // Count-1 exist.
        rankingView.InitConstant(this, listRival.Count);
        SetDataBoss();
        SetDataPlayer();
        InitDataListRanking();
        rankingPlayer = GetRankingPlayer(dataController.UserProfile.dataPlayer.RepMax); 
        // On the first run the player moves from the stored rank (0 if none) to the computed rank,
        // and the new rank is saved right away.
        rankingView.SetPositionPlayerOnBoard(OldRankingPlayer, rankingPlayer);
        OldRankingPlayer = rankingPlayer;
        UpdateScorePlayer();
        UpdateScoreRankList();
        
        EventMainMenuManager.instance.delegateOnUpdateNewMap += UpdateNewListRival;
    }

    /// <summary>
    /// Reloads the rival list and boss level after the map-update event. It repeats the
    /// InitConstant steps, but resizes the board with UpdateNumberListRival and does not read the
    /// boss score again.
    /// </summary>
    private void UpdateNewListRival()
    {
        listRival = dataController.UserProfile.dataPlayer.listRivalData;
        int indexLevelBoss = dataController.UserProfile.dataPlayer.levelBoss;
        levelBoss = dataController.dataInput.listLevelBoss[indexLevelBoss];

        rankingView.UpdateNumberListRival(listRival.Count);

        SetDataBoss();
        SetDataPlayer();
        InitDataListRanking();
        rankingPlayer = GetRankingPlayer(dataController.UserProfile.dataPlayer.RepMax);
        rankingView.SetPositionPlayerOnBoard(OldRankingPlayer, rankingPlayer);
        OldRankingPlayer = rankingPlayer;
        UpdateScorePlayer();
        UpdateScoreRankList();
    }

    private Coroutine coInitState;
    public override void InitState()
    {
        base.InitState();
        // Restarting stops two change sequences from editing and sorting listRival at the same
        // time.
        if (coInitState != null)
        {
            StopCoroutine(coInitState);
        }
        coInitState = StartCoroutine(I_InitState());
       
    }


    private bool IsListRivalHasBoss()
    {
        for(int i = 0; i < listRival.Count; i++)
        {
            if (listRival[i].IsBoss)
                return true;
        }
        return false;
    }

    IEnumerator I_InitState()
    {
        rankingView.SetBossAnimObject(dataController.UserProfile.dataPlayer.levelBoss);
        rankingView.SetEnableInforBoss(IsListRivalHasBoss());

        if (IsHasChange)
        {
            // The count is read once before the loop. Each pass applies the change of the changed
            // rival nearest the end of the list. For example, three changed rivals give three
            // passes with about 9.3 seconds of waiting.
            int numberRival = GetNumberRivalChange;
            for(int i = 0; i < numberRival; i++)
            {
                ChangeRankingRival();
                // The 3.1 second pause gives the view time to move one rival's row before the next
                // change starts.
                yield return Yielders.Get(3.1f);
            }
        }
        // Stores the updated and re-sorted list back into the profile before the player's rank is
        // recomputed.
        dataController.UserProfile.UpdateRivalData(listRival);
        SetDataPlayer();
        rankingPlayer = GetRankingPlayer(dataController.UserProfile.dataPlayer.RepMax);
        rankingView.SetPositionPlayerOnBoard(OldRankingPlayer, rankingPlayer);
        OldRankingPlayer = rankingPlayer;
        UpdateScorePlayer();
        UpdateScoreRankList();
    }

    int GetNumberRivalChange
    {
        get
        {
            int number = 0;
            for(int i =0; i < listRival.Count; i++)
            {
                if (!listRival[i].IsHasChange) continue;
                number++;
            }
            return number;
        }
    }

    private void InitDataListRanking()
    {

        RivalData rival;
        Sprite avatar;
        string name;
        for(int i = 0; i < listRival.Count; i++)
        {
            rival = listRival[i];
            // Boss rivals take their avatar from listAvatarBoss by IdSprite; other rivals get
            // theirs from GetAvatarRival.
            avatar = rival.IsBoss ? dataController.dataResource.listAvatarBoss[rival.IdSprite] : dataController.dataResource.GetAvatarRival(rival.IdSprite);
            name = listRival[i].Name;
            rankingView.SetDataRival(i, avatar, name);
        }
    }

    private void UpdateScoreRankList()
    {

        RivalData rival;
        string score;
        for (int i = 0; i < listRival.Count; i++)
        {
            rival = listRival[i];
            score = rival.Score.ToString();
            rankingView.SetScoreRival(i, score);
        }
    }

    private void UpdateScorePlayer()
    {

        rankingView.SetScorePlayer(dataController.UserProfile.dataPlayer.RepMax.ToString());
    }

    private void SetDataBoss()
    {
        int indexAvatar = DataController.instance.UserProfile.levelBossData.idSpriteBoss;
        Sprite avatar = dataController.dataResource.listAvatarBoss[indexAvatar];
        rankingView.SetBossInfor(avatar, levelBoss.nameBoss, levelBoss.gemReward.ToString(), Utils.RoundBigNumber(levelBoss.coinReward));
    }

    private void SetDataPlayer()
    {
        int indexAvatar = dataController.UserProfile.dataPlayer.avatarIndex;
        Sprite avatar = dataController.dataResource.GetAvatarRival(indexAvatar);
        rankingView.SetCusorAndPlayerInfor(avatar, dataController.UserProfile.dataPlayer.nameUser, dataController.UserProfile.dataPlayer.RepMax.ToString());
    }
    /// <summary>
    /// Maps a row position to a background alpha: 0.9 for index 0, then 0.1 less for each of
    /// indices 1 to 3, and 0.4 for index 4 and above or for negative values. For example, index 2
    /// gives 0.7.
    /// </summary>
    public float GetAlphaColor(int index)
    {
        float Alpha = 0f;
        switch (index)
        {
            case 0:
                Alpha = 0.9f;
                break;
            case 1:
                Alpha = 0.8f;
                break;
            case 2:
                Alpha = 0.7f;
                break;
            case 3:
                Alpha = 0.6f;
                break;
            default:
                Alpha = 0.4f;
                break; 
        }
        return Alpha;
    
    }

    /// <summary>
    /// Let k be the number of leading rivals that score above the player. Without a boss the result
    /// is k, so a player above everyone gets slot 0. With a boss, k = 0 also gives 1, so the player
    /// never takes the top slot. For example, with scores 500, 300, 100: a player at 350 gets 1 in
    /// both cases, while a player at 600 gets 0 without a boss and 1 with one.
    /// </summary>
    private int GetRankingPlayer(int score)
    {
        int index = 0;
        if (IsListRivalHasBoss())
        {
            for (int i = 0; i < listRival.Count; i++)
            {
                if(score >= listRival[i].Score)
                {
                    break;
                }
                index = i;
            }
        }
        else
        {
            index = -1;
            for (int i = 0; i < listRival.Count; i++)
            {
                if (score >= listRival[i].Score)
                {
                    break;
                }
                index = i;
            }
        }
        
        index++;

        return index;
    }

    /// <summary>
    /// Counts the leading rivals above score the same way, with a minimum of 1. It then adds one
    /// more if score is below the player's RepMax, because the player's row also sits above. For
    /// example, with 500, 300, 100 and a player at 400, a new score of 350 gives 1, then 2.
    /// </summary>
    private int GetRankingRival(int score)
    {
        int index = 0;
        for(int i = 0; i < listRival.Count; i++)
        {
            if(score >= listRival[i].Score)
            {
                break;
            }
            index = i;
        }
        index ++;
        // A tie with the player counts as the rival being at or above the player.
        index = score >= dataController.UserProfile.dataPlayer.RepMax ? index : index + 1;
        return index;
    }

    bool IsHasChange
    {
        get
        {
            for(int i =0; i < listRival.Count; i++)
            {
                if (!listRival[i].IsHasChange) continue;
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// Scans from the end of the list for the last rival with a pending change and shows it in the
    /// cursor. The view then moves its row from its current index to the new rank, and the score is
    /// committed. If no rival has a change, the loop ends with indexLastRival at 0 and lastRival as
    /// a freshly constructed RivalData.
    /// </summary>
    private void ChangeRankingRival()
    {
        int indexLastRival = 0;
        RivalData lastRival = new RivalData();
        for(int i = 0; i < listRival.Count; i++)
        {
            indexLastRival = listRival.Count - 1 - i;
            if (!listRival[indexLastRival].IsHasChange) continue;
            lastRival = listRival[indexLastRival];
            break;
        }

        
        string name = lastRival.Name;
        Sprite avatar = dataController.dataResource.GetAvatarRival(lastRival.IdSprite);
        int newScore = lastRival.Score + lastRival.ScoreChange;

        rankingView.SetCusorData(avatar, name);

        // The rank is computed before the score is committed, so the search runs over the list's
        // current order and old scores.
        int newRanking = GetRankingRival(newScore);

        rankingView.SetPositionRivalOnBoard(indexLastRival, newRanking, lastRival.Score.ToString(), newScore.ToString());
        // The score is committed before the re-sort. Sort then uses RivalData's own ordering, so
        // the next pass and later index-based updates see the new positions.
        lastRival.UpdateScoreFromScoreChange();

        listRival.Sort();
    }

    /// <summary>
    /// Only the cursor needs refreshing on each state update; it is handled by the view.
    /// </summary>
    public override void UpdateState()
    {
        rankingView.UpdateStateCusor();
    }
}
