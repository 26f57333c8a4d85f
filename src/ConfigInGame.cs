/// <summary>
/// Holds compile-time gameplay constants: a list of version strings, lane count and starting speed,
/// magnet radii, pickup reward amounts, spawn intervals for enemies, enemy bullets and boss
/// missiles, and caps on enemy HP and bullet damage. Because the members are const or static
/// readonly, callers read them without an instance, and const values are copied into calling code
/// at compile time.
/// </summary>
public class ConfigInGame
{
    /// <summary>
    /// dieu kien len version duoc hoi de thay dổi ui
    /// </summary>
    public static readonly string[] UPDATE_VERSION_NEED_CHANGE = new string[] {
        "1.4",
        "1.6",
        "1.7",
        "1.8",
        "1.9",
        "13",
        "14",
        "16",
        "23",
        "26",
        "28",
        "29",
        "32"
    };

    public const int ID_NOTIFICATION_LEADERBOARD = 1;


    /// <summary>
    /// CSVReader takes exactly five values per row on its own literal, so changing this constant
    /// does not change how many columns are parsed.
    /// </summary>
    public const int NUMBER_ROAD_LANE = 5;
    /// <summary>
    /// speed game khi bat dau vao
    /// </summary>
    public const float GAME_SPEED_START = 1.0f;
    /// <summary>
    /// ban kinh hut item
    /// </summary>
    public const float RADIUS_MAGNET_ITEM = 4f;
    /// <summary>
    /// The alternative to the 4-unit radius above, 25 times larger.
    /// </summary>
    public const float RADIUS_MAGNET_ITEM_FULL_SCREEN = 100f;
    /// <summary>
    ///  so tien duoc cong khi an duoc item money
    /// </summary>
    public const int VALUE_MONEY_ITEM_ADD = 1;
    /// <summary>
    /// so tien duoc cong khi an duoc item bank
    /// </summary>
    public const int VALUE_BANK_ITEM_ADD = 10;
    /// <summary>
    /// so tien duoc cong khi an duoc item exp
    /// </summary>
    public const int VALUE_EXP_ITEM_ADD = 1;
    /// <summary>
    /// thới gian cho giữa 2 lần spawn enemy từ 2 manager khác nhau
    /// </summary>
    public const float TIME_BETWEEN_2_TIME_SPAWN_ENEMY = 1.0f;
    /// <summary>
    /// thời gian spawn đạn cho enemy
    /// </summary>
    public const float TIME_BETWEEN_2_TIME_SPAWN_BULLET_ENEMY = 4.0f;
    /// <summary>
    /// boss1 thời gian spawn missile của boss
    /// </summary>
    public const float TIME_BETWEEN_2_TIME_BOSS_SPAWN_MISSILE = 2.0f;
    /// <summary>
    /// The second boss's counterpart to the missile interval above, 5 against the first boss's 2.
    /// </summary>
    public const float TIME_BETWEEN_2_TIME_BOSS2_SPAWN_MISSILE = 5.0f;
    /// <summary>
    /// thoi gian vat the o lane di chuyen tu ngoai vao trong
    /// </summary>
    public const float TIME_OBJECT_IN_GAME_MOVE_TO_DESTINATION = 2.0f;

    /// <summary>
    /// hp de phá hủy enemy or boss
    /// </summary>
    public const int HP_MAX_TO_DESTROY_ENEMY_IMMEDIATELY = 20000;
    /// <summary>
    ///  tốc độ đạn nhanh
    /// </summary>
    public const float SPEED_FAST_SHOW = 2f;
    /// <summary>
    ///  tốc độ đạn nhanh
    /// </summary>
    public const float SPEED_FAST_DIE = 3f;
    /// <summary>
    /// damage dân có thể give đc là 20k max
    /// </summary>
    public const int DAMAGE_BULLET_MAX = 20000;
    public const int SESSION_PLAY_ADS = 3;
    public const float TIME_UNDYING_AFTER = 2.0f;
    public const float TIME_SCALE_END_SWIPE = 0.1f;
    public const float TIME_SCALE_END_TUTORIAL_1 = 0.12f;
}
