/*
 * Lookup tables for in-game enemies and bosses: ids map to list indices and to shared config-file
 * slots, and bonus levels map to the enemy that stands for them.
 */
using System.Collections.Generic;

public static class DataConfigInGame
{

    /// <summary>
    /// Ids are not contiguous and not in index order: 7, 8, 11 and 12 are absent, and 31 gives 22
    /// while 27 gives 25.
    /// </summary>
    public static Dictionary<int, int> HASH_ID_ENEMY = new Dictionary<int, int>
    {
        {1 ,0},
        {2 ,1},
        {3 ,2},
        {4 ,3},
        {5 ,4},
        {6 ,5},
        {9 ,6},
        {10,7},
        {13,8},
        {14,9},
        {15,10},
        {16,11},
        {17,12},
        {18,13},
        {19,14},
        {20,15},
        {21,16},
        {22,17},
        {23,18},
        {24,19},
        {25,20},
        {26,21},
        {31,22},
        {32,23},
        {33,24},
        {27,25},
        {28,26},
        {38,27},
        {34,28},
        {40,29},
        {41,30}
    };

    public static Dictionary<IdBonusLevel, IdEnemy> CONVER_ID_BONUS_LEVEL_TO_ID_ENEMY = new Dictionary<IdBonusLevel, IdEnemy>(new IdBonusLevelEnumComparer()) {
        {IdBonusLevel.FEVER1, IdEnemy.BOX_FEVER_1},
        {IdBonusLevel.FEVER2, IdEnemy.BOX_FEVER_2}
    };

    public static Dictionary<int, int> HASH_ID_BOSS = new Dictionary<int, int>
        {
        { 100, 0 },
        { 101, 1 },
        { 102, 2 },
        { 103, 3 },
        { 104, 4 },
        { 105, 5 },

        { 106, 6 },
        { 107, 7 }
    };

    #region



    /// <summary>
    /// Many ids share a config slot: 15 to 24 all give 13, and 6, 13 and 28 all give 5. It also
    /// holds ids such as 7, 8, 29 and 39 that HASH_ID_ENEMY lacks.
    /// </summary>
    public static Dictionary<int, int> HASH_ID_ENEMY_TO_FILE_CONFIG = new Dictionary<int, int>
        {
            {1,0},
            {2,1},
            {3,2},
            {4,3},
            {5,4},
            {6,5},
            {7,6},
            {8,6},
            {9,7},
            {10,12},
            {13,5},
            {14,8},
            {15,13},
            {16,13},
            {17,13},
            {18,13},
            {19,13},
            {20,13},
            {21,13},
            {22,13},
            {23,13},
            {24,13},
            {25,9},
            {26,10},
            {31,14},
            {32,15},
            {33,16},
            {27,11},
            {28,5},
            {29,6},
            {38,17},
            {34,18},
            {39, 6},
            {40,19},
            {41,20}
        };
    #endregion

    #region Chuyển đổi key boss cũ và hash
    /// <summary>
    /// Unlike HASH_ID_BOSS, 105 and 106 both give 5 here. Boss 107 is therefore index 7 there but
    /// config slot 6.
    /// </summary>
    public static Dictionary<int, int> HASH_ID_BOSS_TO_FILE_CONFIG = new Dictionary<int, int>
        {
            { 100, 0 },
            { 101, 1 },
            { 102, 2 },
            { 103, 3 },
            { 104, 4 },
            { 105, 5 },

            { 106, 5 },
            { 107, 6 }
        };

    #endregion
}
