/*
 * Holds game-wide tuning constants and static lookup tables that turn content ids into list
 * indices, and enum values into other enum values or localization key strings. The collection
 * initializers fill the tables when the class is first touched. A repeated key therefore throws
 * during type initialization, and every later access to the class fails. All tables are public
 * static and not readonly, so they are shared process-wide and any caller can change them.
 */
using System.Collections.Generic;

public static class DataConfig
{
    public const int MIN_COOL_DOWN = 60;
    public const int MAXPUSH = 3;

    public const int LEVEL_START_MISSION = 22;
    public const int LEVEL_START_FEVER_ONE = 15;
    public const int LEVEL_START_FEVER_TWO = 34;

    public const int MAX_JOB = 3;
    public const int MAX_FUEL_ALLOW = 10;
    public const int START_MAX_FUEL = 5;

    // Số lượng bánh răng để được mở random item
    public const int AMOUNT_GEAR_TO_OPEN_CHEST = 50;

    public const float MUSIC_VOLUME_MAX = 1f;

    public const float MAX_SENSITIVITY = 2f;
    /// <summary>
    /// Both evaluate to plain floats: 50 * 0.001 gives 0.05 and 200 * 0.001 gives 0.2. The same
    /// scaling gives 0.2 and 0.5 for the move pair below.
    /// </summary>
    public const float TIME_DELAY_SPAWN = 50 * 0.001f;
    public const float TIME_SPAWN = 200 * 0.001f;

    public const float TIME_DELAYMOVE = 200 * 0.001f;
    public const float TIME_MOVE = 500 * 0.001f;

    public const int AMOUNT_EXP_PLUS_TUTORIAL = 30;

    /// <summary>
    /// The three parts together read as an interval of one hour, zero minutes and zero seconds.
    /// </summary>
    public const int HOURS_BETWEEN_SALES = 1;
    public const int MINUTES_BETWEEN_SALES = 0;
    public const int SECOND_BETWEEN_SALES = 0;

    public const int MINUTES_WAIT_WATCH_VIDEO_REWARD = 30;
    public const int LIMIT_TIME_WATCH_DAILY_VIDEO_PER_DAY = 5;

    public const int TIME_COUTDOWN_REGEN = 30;
    public const int TIME_COUTDOWN_CHEST_REWARD = 20;


    public const int HOUR_TO_RESET_SESSION_VIDEO_REWARD = 36;
    public const float HOUR_TO_BONUS_OFFER_4 = 48f;

    #region Dic chuyen doi hash_id -> index trong file data asset


    /// <summary>
    /// Ids 10 to 18 map to indices 0 to 8, but not in key order: 13 gives 4 and 17 gives 3. The
    /// index therefore can't be computed as id minus 10.
    /// </summary>
    public static Dictionary<int, int> HASH_ID_VEHICLE = new Dictionary<int, int> {
        {10  ,0},
        {11  ,1},
        {12  ,2},
        {13  ,4},
        {14  ,5},
        {15  ,6},
        {16  ,7},
        {17  ,3},
        {18  ,8},
    };

    /// <summary>
    /// Each value here is the id minus 100, e.g. 104 gives 4. The order of entries in the
    /// initializer does not matter for lookups.
    /// </summary>
    public static Dictionary<int, int> HASH_ID_PICK_UP = new Dictionary<int, int>{
        {102 ,2},
        {103 ,3},
        {104 ,4},
        {105 ,5},
        {101 ,1},
        {100 ,0},
        {106 ,6}
    };

    public static Dictionary<int, int> HASH_ID_GUN_SET = new Dictionary<int, int>{
        {1500,0},
        {1501,1},
        {1502,2},
        {1503 ,3},
        };


    /// <summary>
    /// Drone ids 50 to 60 map to indices 0 to 10 in a shuffled order, e.g. 53 gives 9 and 55 gives
    /// 6, so only this table gives the index.
    /// </summary>
    public static Dictionary<int, int> HASH_ID_DRONE = new Dictionary<int, int>{
        {50  ,0},
        {51  ,1},
        {52  ,2},
        {53  ,9},
        {54  ,3},
        {56  ,7},
        {57  ,10},
        {58  ,8},
        {59  ,4},
        {60  ,5},
        {55  ,6},

    };

    /// <summary>
    /// Every entry is the id minus 1000, so 1000 to 1023 map to 0 to 23. An id outside that range
    /// is absent, and the indexer throws KeyNotFoundException for it.
    /// </summary>
    public static Dictionary<int, int> HASH_ID_AVATAR = new Dictionary<int, int>
    {
        {1000,0},
        {1001,1},
        {1002,2},
        {1003,3},
        {1004,4},
        {1005,5},
        {1006,6},
        {1007,7},
        {1008,8},
        {1009,9},
        {1010,10},
        {1011,11},
        {1012,12},
        {1013,13},
        {1014,14},
        {1015,15},
        {1016,16},
        {1017,17},
        {1018,18},
        {1019,19},
        {1020,20},
        {1021,21},
        {1022,22},
        {1023,23},

    };

    /// <summary>
    /// Holds only id 102, mapped to 2. Every other pick-up id is missing, so looking one up with
    /// the indexer throws KeyNotFoundException.
    /// </summary>
    public static Dictionary<int, int> MAP_ID_PICK_UP_TO_ID_BONUS = new Dictionary<int, int>{
        {102,2},
    };

    /// <summary>
    /// Each value equals the id minus 200, e.g. 207 gives 7, whatever order the initializer lists
    /// them in.
    /// </summary>
    public static Dictionary<int, int> HASH_ID_JOB_BASE = new Dictionary<int, int>
    {
        { 200, 0 },
        { 207, 7 },
        { 202, 2 },
        { 203, 3 },
        { 204, 4 },
        { 205, 5 },
        { 206, 6 },
        { 201, 1 },   
        { 208, 8 },
        { 209, 9 },
        { 210, 10 },
        { 211, 11 },
        { 212, 12 },
        { 213, 13 },
        { 214, 14 },
        { 215, 15 },
        { 216, 16 },
        { 217, 17 },
        { 218, 18 },
        { 219, 19 },
        { 220, 20 },
        { 221, 21 },
        { 222, 22 }
    };


    #endregion

    #region Hash convert Language to Key localization

    /// <summary>
    /// Keys are compared through KeyLanguageEnumComparer instead of the default comparer. Each of
    /// the 15 languages maps to the string form of its KeyLocalizationConfig member.
    /// </summary>
    public static Dictionary<Language, string> HASH_LANGUAGE_TO_KEY = new Dictionary<Language, string>(new KeyLanguageEnumComparer()) {
        {Language.English, KeyLocalizationConfig.language_lb_english.ToString()             },
        {Language.Vietnamese, KeyLocalizationConfig.language_lb_vietnamese.ToString()       },
        {Language.Russian, KeyLocalizationConfig.language_lb_russian.ToString()             },
        {Language.Spanish, KeyLocalizationConfig.language_lb_spanish.ToString()             },
        {Language.French, KeyLocalizationConfig.language_lb_french.ToString()               },
        {Language.Japanese, KeyLocalizationConfig.language_lb_japanese.ToString()           },
        {Language.Korean,  KeyLocalizationConfig.language_lb_korean.ToString()              },
        {Language.Thai,     KeyLocalizationConfig.language_lb_thai.ToString()               },
        {Language.Arabic,     KeyLocalizationConfig.language_lb_arabic.ToString()           },    
        {Language.Chinese,     KeyLocalizationConfig.language_lb_chinese.ToString()         },
        {Language.Portuguese,     KeyLocalizationConfig.language_lb_portuguese.ToString()   },
        {Language.German,     KeyLocalizationConfig.language_lb_german.ToString()           },
        {Language.Italian,     KeyLocalizationConfig.language_lb_italian.ToString()         },
        {Language.Indonesian,     KeyLocalizationConfig.language_lb_indonesian.ToString()   },
        {Language.Turkish,     KeyLocalizationConfig.language_lb_turkish.ToString()         }
    };

    #endregion

    #region Hash convert giữa các loại ENUM

    /// <summary>
    /// Each of the four gun-set indices maps to its bullet weapon id, with GunSetEnumComparer
    /// deciding key equality.
    /// </summary>
    public static Dictionary<IndexGunSet, IdWeapon> CONVERT_GUN_ADVANCE_TO_BULLET = new Dictionary<IndexGunSet, IdWeapon>(new GunSetEnumComparer()) {
        {IndexGunSet.RAPID, IdWeapon.BULLET_RAPID},
        {IndexGunSet.PIERCING, IdWeapon.BULLET_PIERCING},
        {IndexGunSet.AOE, IdWeapon.BULLET_AOE},
        {IndexGunSet.HOMING, IdWeapon.BULLET_HOMMING},
    };

    #endregion

    #region Hash Dic Convert Ads type

    /// <summary>
    /// Offers 1 to 4 map to their video reward UI object. The table below maps the same offers to
    /// INDEX_0 to INDEX_3, one lower than the offer number.
    /// </summary>
    public static Dictionary<AdsType, IndexExtraUIObject> HASH_ADS_TYPE_TO_INDEX_EXTRA = new Dictionary<AdsType, IndexExtraUIObject>(new AdsTypeEnumComparer()){
        {AdsType.offer1, IndexExtraUIObject.VIDEO_REWARD_OFFER_1},
        {AdsType.offer2, IndexExtraUIObject.VIDEO_REWARD_OFFER_2},
        {AdsType.offer3, IndexExtraUIObject.VIDEO_REWARD_OFFER_3},
        {AdsType.offer4, IndexExtraUIObject.VIDEO_REWARD_OFFER_4},
    };

    public static Dictionary<AdsType, IndexCommon> HASH_ADS_TYPE_TO_INDEX = new Dictionary<AdsType, IndexCommon>(new AdsTypeEnumComparer())
    {
        {AdsType.offer1, IndexCommon.INDEX_0},
        {AdsType.offer2, IndexCommon.INDEX_1},
        {AdsType.offer3, IndexCommon.INDEX_2},
        {AdsType.offer4, IndexCommon.INDEX_3},
    };

    #endregion
}
