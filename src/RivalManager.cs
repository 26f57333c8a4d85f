/*
 * Builds the rival leaderboard for the current boss level and later reshuffles it. RandomRival
 * fills listRival with the boss entry, when the boss has a score, plus boss.numRival generated
 * rivals whose scores climb from minScoreRival toward maxScoreRival, then sorts and persists the
 * list. Between runs, NumbeRivalCanPass decides how many rivals at or below the player's RepMax
 * may jump above it. ChangeLeaderboard takes that count and records each rival's pending gain in
 * ScoreChange rather than in Score. IncreaseScoreBoss raises only the boss entry, and every change
 * is stored in the user profile through SaveRivalData.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>
/// Singleton created on first use of Instance; the private constructor forces all access through
/// it.
/// </summary>
public class RivalManager
{
    public List<RivalData> listRival = new List<RivalData>();
    private static RivalManager instance = null;
    RivalManager()
    {
    }

    public static RivalManager Instance
    {
        get
        {
            if (instance == null)
                instance = new RivalManager();
            return instance;
        }
    }


    public void RandomRival()
    {
        // Clearing first makes repeated calls rebuild the list instead of appending to it.
        listRival.Clear();
        int pos = PlayerPrefManager.GetDataUserSimple(USER_DATA_SIMPLE.LEVEL_BOSS);


        LevelBossData boss = DataController.instance.dataInput.GetLevelBossData(pos);

        // A bossScore of -1 leaves the boss off the board.
        if (boss.bossScore != -1)
            listRival.Add(new RivalData(boss.nameBoss, boss.bossScore, boss.idSpriteBoss, true));

        string[] tenNguoi = GetNameRival();

        RivalData rival;
        int numberSprite = DataController.instance.dataInput.listDataAvatar.Count;

        int IdSpriteBefore = -1;

        int scoreRivals = boss.minScoreRival;
        int distanceIncrease = 0;
        int minScoreRivalBefore = boss.minScoreRival;
        for (int i = 0; i < boss.numRival; i++)
        {
            rival = new RivalData();

            rival.Name = tenNguoi[UnityEngine.Random.Range(0, tenNguoi.Length)];


            // Spreads the remaining gap evenly over the rivals still to make. With minScoreRival
            // 100, maxScoreRival 1100 and numRival 5, the first cap is (1100-100)/5 = 200; if the
            // draw adds 120 the score becomes 220, and the next cap is (1100-220)/4 = 220.
            distanceIncrease = (boss.maxScoreRival - minScoreRivalBefore) / (boss.numRival - i);

            // Integer Random.Range excludes its upper bound, so a gain runs from
            // minDistanceTwoRival up to distanceIncrease - 1.
            scoreRivals += UnityEngine.Random.Range(boss.minDistanceTwoRival, distanceIncrease);
            rival.Score = scoreRivals;
            minScoreRivalBefore = scoreRivals;


            // Passing the previous id keeps neighbouring rivals from sharing an avatar.
            IdSpriteBefore = RamdomSpriteRival(IdSpriteBefore, numberSprite);
            rival.IdSprite = IdSpriteBefore;

            rival.IsBoss = false;
            rival.played = false;
            rival.isAppear = false;



            listRival.Add(rival);
        }
        // The order comes from RivalData's own comparison.
        listRival.Sort();
        SaveRivalData(listRival);

    }

    public void SaveRivalData(List<RivalData> listRival)
    {
        DataController.instance.UserProfile.UpdateRivalData(listRival);
    }

    /// <summary>
    /// Draws indices until one differs from idSpriteBefore and points at a base avatar. The loop
    /// only ends on such a draw, so listDataAvatar needs at least one base avatar other than the
    /// previous one.
    /// </summary>
    public virtual int RamdomSpriteRival(int idSpriteBefore, int numberSpriteRival)
    {
        int idSprite;
        do
        {
            idSprite = UnityEngine.Random.Range(0, numberSpriteRival);
        }
        while (idSprite == idSpriteBefore || !DataController.instance.dataInput.listDataAvatar[idSprite].isBaseAvatar);
        return idSprite;
    }

    /// <summary>
    /// Picks one name list at random from the NamePlayer resources folder and returns its lines.
    /// </summary>
    public string[] GetNameRival()
    {
        StringBuilder sb = new StringBuilder("NamePlayer");
        // The asset count in NamePlayer sets the range of pos, so the lists must be named
        // NameRival 0 up to NameRival count-1.
        var countNameList = Resources.LoadAll(sb.ToString()).Length;
        var pos = UnityEngine.Random.Range(0, countNameList);
        sb.Append("/NameRival " + pos);
        TextAsset nameList = Resources.Load(sb.ToString(), typeof(TextAsset)) as TextAsset;

        if (nameList == null)
            return null;
        // Splits on all three line-ending styles; StringSplitOptions.None keeps empty lines, so a
        // trailing newline yields an empty name entry.
        return nameList.text.Split(new string[] { "\r\n", "\r", "\n" }, StringSplitOptions.None);
    }

    /// <summary>
    /// Each regex match is one field: an empty field before a comma, the inside of a quoted field
    /// without its outer quotes (doubled quotes stay doubled), or an unquoted run. With
    /// ExplicitCapture only the named group x captures, which makes it group 1.
    /// </summary>
    static string[] SplitCsvLine(string line)
    {
        return (from Match m in Regex.Matches(line,
            @"(((?<x>(?=[,\r\n]+))|""(?<x>([^""]|"""")+)""|(?<x>[^,\r\n]+)),?)",
            RegexOptions.ExplicitCapture)
            select m.Groups[1].Value).ToArray();
    }

    private static Func<Match, string> kq;

    /// <summary>
    /// Adds the boss level's increment to the first boss entry and stores the new boss score per
    /// level in PlayerPrefManager. The list is saved even when it holds no boss entry.
    /// </summary>
    public void IncreaseScoreBoss()
    {
        DataController dataController = DataController.instance;
        DataPlayer dataPlayer = dataController.UserProfile.dataPlayer;
        var listRival = dataPlayer.listRivalData;
        int posLevel = dataPlayer.levelBoss;
        for (int i = 0; i < listRival.Count; i++)
        {
            if (listRival[i].IsBoss)
            {
                LevelBossData boss = dataController.dataInput.listLevelBoss[posLevel];

                listRival[i].Score += boss.IncreaseScoreBoss();
                PlayerPrefManager.SetScoreBoss(posLevel, listRival[i].Score);
                break;
            }
        }
        SaveRivalData(listRival);
    }


    /// <summary>
    /// Returns a random count of rivals that may overtake the player, capped by how many entries
    /// sit at or below RepMax.
    /// </summary>
    public int NumbeRivalCanPass()
    {
        DataPlayer dataPlayer = DataController.instance.UserProfile.dataPlayer;

        var listRival = dataPlayer.listRivalData;
        int posLevel = dataPlayer.levelBoss;
        int repMax = dataPlayer.RepMax;
        LevelBossData boss = DataController.instance.dataInput.listLevelBoss[posLevel];
        // Integer Random.Range excludes maxNumRivalChangeScore.
        int numRivalChange = UnityEngine.Random.Range(boss.minNumRivalChangeScore, boss.maxNumRivalChangeScore);

        int max = boss.maxBaseRivalPassPlayer <= numRivalChange ? boss.maxBaseRivalPassPlayer : numRivalChange;
        // The upper bound max + 1 makes max itself reachable.
        int numberRivalPassPlayer = UnityEngine.Random.Range(0, max + 1);
        int highScore = listRival.Count - 1;
        // Scanning from the end, the first entry above repMax marks highScore, and every entry
        // after it scores at most repMax. Index 0 is never checked, and if no other entry beats
        // repMax, highScore stays at the last index.
        for (int i = listRival.Count - 1; i > 0; i--)
        {
            if (listRival[i].Score > repMax)
            {
                highScore = i;
                break;
            }
        }

        // Caps the count at the number of entries after highScore: with 10 entries and highScore 6
        // the cap is 3, and with highScore at the last index it is 0.
        numberRivalPassPlayer = numberRivalPassPlayer <= listRival.Count - 1 - highScore ? numberRivalPassPlayer : listRival.Count - 1 - highScore;
        return numberRivalPassPlayer;
    }

    /// <summary>
    /// Leaves Score untouched and writes only ScoreChange, the pending gain.
    /// </summary>
    public void ChangeLeaderboard(int numberRivalPassPlayer)
    {
        DataPlayer dataPlayer = DataController.instance.UserProfile.dataPlayer;

        var listRival = dataPlayer.listRivalData;
        int posLevel = dataPlayer.levelBoss;
        int repMax = dataPlayer.RepMax;
        LevelBossData boss = DataController.instance.dataInput.listLevelBoss[posLevel];
        // Drawn again here, so it can differ from the value NumbeRivalCanPass used.
        int numRivalChange = UnityEngine.Random.Range(boss.minNumRivalChangeScore, boss.maxNumRivalChangeScore);

        int highScore = listRival.Count - 1;
        for (int i = listRival.Count - 1; i > 0; i--)
        {
            if (listRival[i].Score > repMax)
            {
                highScore = i;
                break;
            }
        }

        List<int> listIndexs = new List<int>();
        int index;
        int score;
        if (numberRivalPassPlayer != 0)
        {
            // Candidates run from the entry after highScore to the end of the list.
            for (int i = highScore + 1; i < listRival.Count; i++)
            {
                listIndexs.Add(i);
            }

            // If fewer candidates remain than requested, no rival is made to pass.
            if (listIndexs.Count >= numberRivalPassPlayer)
            {
                for (int i = 0; i < numberRivalPassPlayer; i++)
                {
                    index = listIndexs[UnityEngine.Random.Range(0, listIndexs.Count)];
                    listIndexs.Remove(index);
                    // New scores land from repMax + 1 up to maxScoreRival - 1, so each chosen
                    // rival ends above the player; played is reset for these rivals.
                    score = UnityEngine.Random.Range(repMax + 1, boss.maxScoreRival);
                    listRival[index].ScoreChange = score - listRival[index].Score;
                    listRival[index].played = false;
                }
            }
        }

        // In the second pass, rivals from index 1 whose ScoreChange is still 0 get an ordinary
        // change; this includes candidates that were not picked above.
        listIndexs.Clear();
        for (int i = 1; i < listRival.Count; i++)
        {
            if (listRival[i].ScoreChange == 0)
                listIndexs.Add(i);
        }

        // A result of zero or less skips this pass.
        int changeScore = numRivalChange - numberRivalPassPlayer;
        if (listIndexs.Count >= changeScore)
        {
            for (int i = 0; i < changeScore; i++)
            {
                index = listIndexs[UnityEngine.Random.Range(0, listIndexs.Count)];
                listIndexs.Remove(index);
                // Rivals already above repMax gain between 0 and maxScoreRival - Score - 1.
                if (listRival[index].Score > repMax)
                {
                    score = UnityEngine.Random.Range(listRival[index].Score, boss.maxScoreRival);
                    listRival[index].ScoreChange = score - listRival[index].Score;
                }
                else
                {
                    // Rivals at or below repMax move up but stay under it: with repMax 500 and
                    // Score 300 the new score is 301 to 498, a ScoreChange of 1 to 198.
                    score = UnityEngine.Random.Range(listRival[index].Score + 1, repMax - 1);
                    listRival[index].ScoreChange = score - listRival[index].Score;
                }
            }
        }

        SaveRivalData(listRival);
    }
}
