/*
 * One boss level (map): its zone and boss, the blocks of the run in order (GetPattern: TypeBlock
 * names joined by commas), the rewards for beating the boss, and how its leaderboard of rivals is
 * made and moves. idBoss is a boss id (100-107, the keys of DataConfigInGame.HASH_ID_BOSS). A
 * bossScore of -1 leaves the boss off the leaderboard; each time the player meets the boss and
 * does not beat it, IncreaseScoreBoss adds a random amount from minIncreaseScoreBoss up to (not
 * including) maxIncreaseScoreBoss to its score.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "DataGame/LevelBoss", fileName = "LevelBoss_1.asset")]
public class LevelBossData : ScriptableObject
{
    [Header("Map")]
    public TypeZone typeZone;
    public string nameMaps;
    public string pattern;

    [Header("Boss")]
    public int idBoss;
    public string nameBoss;
    public int idSpriteBoss;
    public int bossScore;
    public int minIncreaseScoreBoss;
    public int maxIncreaseScoreBoss;

    [Header("Reward")]
    public int coinReward;
    public int gemReward;
    public int expRivalPass;

    [Header("Rival")]
    public int timeChangeLeaderboard;
    public int numRival;
    public int minScoreRival;
    public int maxScoreRival;
    public int minDistanceTwoRival;
    public int minNumRivalChangeScore;
    public int maxNumRivalChangeScore;
    public int maxBaseRivalPassPlayer;

    public string GetPattern()
    {
        return pattern;
    }

    public int IncreaseScoreBoss()
    {
        return Random.Range(minIncreaseScoreBoss, maxIncreaseScoreBoss);
    }
}
