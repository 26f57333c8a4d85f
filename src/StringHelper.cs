/*
 * Holds the string keys the game passes around: object tags, scene names, save keys, format
 * patterns, layer and animation names, sound clip keys, store product ids and skin names, plus one
 * property that picks a localized end-of-game line. Each value is matched exactly wherever it is
 * used. Editing a value, rather than a name, breaks those lookups, and a save key whose value
 * changes no longer finds data stored under the old string. Format patterns are filled by
 * string.Format, whose numbered holes take the arguments in order.
 */
using System;
using UnityEngine;

public static class StringHelper {

    /// <summary>
    /// Tag values must equal the tags defined in the project, including case.
    /// </summary>
    public const string TAG_PLAYER = "Player";
    public const string TAG_WEAPON = "Weapon";
    public const string TAG_ENEMY = "Enemy";
    public const string TAG_BULLET_ENEMY = "BulletEnemy";
    public const string TAG_ZONE_WEAPON = "ZoneWeapon";
    public const string TAG_ITEM = "Item";
    public const string TAG_TRAP = "Trap";
    public const string TAG_DRONE_PROTECT = "DroneProtect";

    /// <summary>
    /// Scene names include their numeric prefix and a space, so loading by name needs the full
    /// string, such as "01 GamePlay" rather than "GamePlay".
    /// </summary>
    public const string MAIN_MENU_NAME_SCENE = "00 MainMenu";
    public const string PLAY_NAME_SCENE = "01 GamePlay";

    //Client Key Data
    public const string KEY_COUNTER_TO_RESET_MISSION = "KEY_COUNTER_TO_RESET_MISSION";

    /// <summary>
    /// string.Format puts the amount before an inline sprite tag: 250 becomes "250
    /// &lt;sprite="diamond" index=0&gt;", which shows an icon only in a text component that reads
    /// such tags.
    /// </summary>
    public const string stringPriceDiamond = "{0} <sprite=\"diamond\" index=0>";
    public const string stringPriceDollar = "$ {0}";
    public const string stringPriceMoney = "{0} <sprite=\"money\" index=0>";
    /// <summary>
    /// stringPercent does not multiply: 45 gives "45 %", so the caller passes a value already in
    /// percent. PercentString gives "3/10" for 3 and 10.
    /// </summary>
    public const string stringPercent = "{0} %";
    public const string PercentString = "{0}/{1}";

    /// <summary>
    /// Two-line rich text: the first argument is white at size 30, and the second is at size 22
    /// after a newline.
    /// </summary>
    public const string FORMAT_SONG_INFOR = "<size=30><color=white>{0}</color></size>\n<size=22>{1}</size>";
    public const string PACKAGE_NAME = "com.torlezo.carracing.shootergames.{0}";

    //Notificaion
    public const string AMOUNT_LEVEL_OWE = "AmountLevelOwe";
    public const string IS_REQUEST_SHOW_LEVEL_UP = "IS_REQUEST_SHOW_LEVEL_UP";

    //Round number
    public const string INT_ROUND_TO_THOUSAND = "{0}k";
    /// <summary>
    /// These patterns append a suffix to a number that is already scaled: 12 with
    /// INT_ROUND_TO_THOUSAND gives "12k". The STRING_ constants hold the same suffixes with no
    /// number.
    /// </summary>
    public const string INT_ROUND_TO_MILLION = "{0}m";
    public const string INT_ROUND_TO_BILLION = "{0}b";
    public const string STRING_THOUSAND = "k";
    public const string STRING_MILLION = "m";
    public const string STRING_BILLION = "b";
    /// <summary>
    /// One save key per index: formatting with 2 gives "keyAvailableJob2".
    /// </summary>
    public const string keyAvailableJob = "keyAvailableJob{0}";

    //TUTORIAL CONST
    public const string KEY_FIRST_TIME_TUTO = "KEY_FIRST_TIME_TUTORIAL";
    public const string KEY_TUTO_PROCESS = "KEY_TUTO_PROCESS";
    public const string KEY_TUTO_PROGRESS_STEP = "KEY_TUTO_PROGRESS";

    //Time server
    public const string TIME_FORMAT_FULL = "{0:00}:{1:00}:{2:00}";

    /// <summary>
    /// Unlike the constants, this is a static field filled once when the class is first used.
    /// LayerMask.NameToLayer yields -1 if the project has no layer named BulletHealth.
    /// </summary>
    public static int LAYER_BULLET_HEALTH = LayerMask.NameToLayer("BulletHealth");
    /// <summary>
    /// UI_LAYER and LAYER_UI hold the same name. These are layer names, so code that needs a layer
    /// index or mask must convert them first.
    /// </summary>
    public const string UI_LAYER = "UI";
    public const string LAYER_ZONE_WEAPON = "ZoneWeapon";
    public const string LAYER_UI = "UI";

    //Anim state
    public const string ANIM_IDLE_NORMAL = "idle_close2";
    /// <summary>
    /// Animation state names do not follow the constant names: ANIM_IDLE_NORMAL holds "idle_close2"
    /// and ANIM_IDLE_PREPARE holds "idle_close".
    /// </summary>
    public const string ANIM_IDLE_PREPARE = "idle_close";
    public const string ANIM_IDLE_OPENNED = "idle_open";
    public const string ANIM_OPEN_CHEST = "open_chest";

    /// <summary>
    /// Filled with the found and total counts: 3 and 9 give "Found: 3/9".
    /// </summary>
    public const string AMOUNT_DRONE_FOUND_STRING = "Found: {0}/{1}";
    public const string DRONE_INFOR = "<size=20><color=black>{0}</color></size>\n<i>{1}</i>";

    //Sort layer
    public const string SORT_LAYER_BACKGROUND = "Background";
    public const string SORT_LAYER_ENEMY = "Enemy";
    public const string SORT_LAYER_PLAYER = "Player";
    public const string SORT_LAYER_DEFAULT = "Default";
    public const string SORT_LAYER_SKY = "Sky";
    public const string SORT_LAYER_TOP = "Top";
    //Piggy data
    public const string PERCENT_COUNT_REWARD_PIGGY = "percentCountRewardPiggy";
    /// <summary>
    /// TIME_START_COOLDOWN_PIGGY is stored as "timeStartCoolDown", without the word piggy. These
    /// values mix casing styles, so copy them exactly.
    /// </summary>
    public const string TIME_START_COOLDOWN_PIGGY = "timeStartCoolDown";
    public const string LEVEL_PIGGY = "levelPiggy";
    public const string PIGGYFEATUREUNLOCK = "PiggyFeatureUnLock";
    public const string PIGGY_COOLDOWNED = "piggy_cooldowned";

    //Path string boss data
    public const string LEVEL_BOSS_PATH = "01 BossData/Level ";
    /// <summary>
    /// Path prefixes take a number appended to them. "01 BossData/Level " ends in a space, so 3
    /// gives "01 BossData/Level 3", while the block prefix takes the number directly, as in "02
    /// BlockData/Block4".
    /// </summary>
    public const string LEVEL_DESIGN_BLOCK_PATH = "02 BlockData/Block";
    //Sound key
    //FX
    public const string SOUND_BUTTON = "SoundButton";
    /// <summary>
    /// Several sound names differ from their values: SOUND_X2_SCORE is "score" and SOUND_WARN is
    /// "missile_warn", so match clips by value.
    /// </summary>
    public const string SOUND_SHOOT = "shoot";
    public const string SOUND_CRASH = "crash";
    public const string SOUND_DAMAGE = "Damage";
    public const string SOUND_EXPLODE = "explode";
    public const string SOUND_HP = "Hp";
    public const string SOUND_MAGNET = "Magnet";
    public const string SOUND_MONEY_1 = "money1";
    public const string SOUND_MONEY_2 = "money2";
    public const string SOUND_NITRO = "nitro";
    public const string SOUND_NITRO_END = "nitro_end";
    public const string SOUND_X2_SCORE = "score";
    public const string SOUND_START = "start";
    public const string SOUND_LOW_HP = "lowhp";
    public const string SOUND_MISSILE_LANUCH = "missile_lanuch";
    public const string SOUND_WARN = "missile_warn";
    public const string SOUND_DRONE_COLLECT = "drone_collect";
    public const string SOUND_DRONE_LASER = "drone_laser";
    public const string SOUND_DRONE_FREEZE = "drone_freeze";
    public const string SOUND_DRONE_NORMAL = "drone_normal_shoot";
    public const string SOUND_XP_COLLECT = "xp_collect";
    public const string SOUND_ENEMY_NORMAL_3 = "enemy_03";
    public const string SOUND_ENEMY_XP = "xp_enemy";
    public const string SOUND_SHOOT_ENEMY = "enemy_shot";

    public const string SOUND_UI_TAB_MAIN_CAR = "UI_main_car";
    public const string SOUND_UI_TAB_MAIN_DRONE = "UI_main_drone";
    public const string SOUND_UI_TAB_MAIN_RANK = "UI_main_rank";
    public const string SOUND_UI_TAB_MAIN_SHOP = "UI_main_shop";
    public const string SOUND_UI_TAB_MAIN_LAB = "UI_main_lab";
    public const string SOUND_UI_UPGRADE_ARMOR = "UI_upgrade_armor";
    public const string SOUND_UI_UPGRADE_MAIN_GUN = "UI_upgrade_mainGun";
    public const string SOUND_UI_UPGRADE_SIDE_GUN = "UI_upgrade_sideGun";
    public const string SOUND_UI_UNLOCK_CAR = "UI_unlock_car";
    public const string SOUND_UI_SELECT_CREW = "UI_Select_crew";
    public const string SOUND_UI_UPGRADE_CREW = "UI_upgrade_crew";
    public const string SOUND_UI_OK_BACK = "UI_OK_Back";
    public const string SOUND_UI_START_LOADING_DONE = "UI_start_loading_done";
    public const string SOUND_UI_SETTING_N_PROFILE = "UI_setting_profile";
    public const string SOUND_UI_START_VOICE = "UI_voice_start";
    public const string SOUND_UI_KILL_RIVAL = "UI_kill_rival";
    public const string SOUND_UI_CAR_SWIPE = "UI_car_choose";
    public const string SOUND_UI_BOX_BREAK = "UI_Box_Break";
    public const string SOUND_CRASHED_COUNTDOWN = "crashed_countdown";
    public const string SOUND_TRANFORM_DOWN = "transform_down";
    public const string SOUND_TRANFORM_UP = "transform_up";
    public const string SOUND_COUNT_DOWN = "countDown";
    public const string SOUND_VICTORY = "victory";
    public const string SOUND_GEM_APPEAR = "GemAppear";
    public const string SOUND_GEM_COLLECT = "GemCollect";
    public const string SOUND_CRASH_BOSS = "CrashBoss";
    public const string SOUND_CRASH_COLLIDE = "CrashCollide";

    //boss2_appear
    public const string SOUND_BOSS2_APPEAR = "boss2_appear";
    //boss2_launch
    public const string SOUND_BOSS2_LANCH = "boss2_launch";
    //boss2_prelaunch
    public const string SOUND_BOSS2_PRELAUCH = "boss2_prelaunch";
    //boss2_explode
    public const string SOUND_BOSS2_ROCKET_EXPLODE = "boss2_explode";

    //UI Lab Upgrade
    public const string UI_LAB_UPGRADE_SUCCESS = "UI_Lab_Upgrade_Success";
    public const string UI_Door_slide = "UI_DoorSlide";

    //cf voice
    public const string SOUND_NPC_01 = "Sound_NPC_01";
    public const string SOUND_NPC_03 = "Sound_NPC_03";
    public const string SOUND_NPC_04 = "Sound_NPC_04";
    public const string SOUND_NPC_05 = "Sound_NPC_05";
    public const string SOUND_NPC_06 = "Sound_NPC_06";
    public const string BANNER_APPEAR_SOUND = "BannerSound";
    public const string CREW_OPEN_BOX = "crew_open_box";

    public const string TUT_BOSS_SHOW = "Tut_BossShow";

    public const string SOUND_EXPLOSION_ENEMY = "Sound_Explosion_Enemy";
    public const string SOUND_DECO_BIRD = "Sound_Deco_Bird";
    public const string UI_LEVEL_UP_SOUND = "UI_levelUp_show";
    //dfa
    public const string BOSS_DFA_APPEAR = "Boss3_Appear";
    public const string BOSS_DFA_SHOOT_MACHINE = "Boss3_Shoot_Machine";
    public const string BOSS_LAUNCH_RED_BLUE = "Boss3_Launch_Red_Blue";
    public const string BOSS_LAUNCH_YELLOW = "Boss3_Launch_Yellow";
    public const string BOSS_DFA_MISSILE_FLY = "Boss3_Missile_Fly";

    //Boss warning
    public const string BOSS_WARNING_COMING = "warning_boss_coming";

    //Tutorial
    public const string MASCOT_SHOW = "mascot_show";
    public const string MASCOT_IDLE = "mascot_idle";
    public const string MASCOT_SAD = "mascot_sad";

    public const string STAGE_CLEAR_UI = "stage_clear_ui";
    public const string STAGE_CLEAR_VOICE = "stage_clear_voice";

    public const string NEW_MISSION = "new_mission";

    //unlock car
    public const string UNLOCK_NEW_CAR_SOUND = "unlock_new_car";

    //Full Gun
    public const string ADVANCE_GUN_01 = "advance_gun_01";
    public const string ADVANCE_GUN_02 = "advance_gun_02";
    public const string ADVANCE_GUN_03 = "advance_gun_03";
    public const string ADVANCE_GUN_04 = "advance_gun_04";
    //transform
    public const string DRAGON_TRANSFORM = "Dragon_transform";
    // dragon gun
    public const string DRAGON_LASER_START = "Dragonlaser_start";
    public const string DRAGON_LASER_LOOP = "Dragonlaser_loop";
    public const string DRAGON_LASER_END = "Dragonlaser_end";

    //Sound background
    public const string SOUND_MAIN01 = "main01";
    public const string SOUND_MAIN02 = "main02";
    public const string SOUND_IN_GAME01 = "ingame01";
    public const string SOUND_IN_GAME02 = "ingame02";
    public const string SOUND_IN_GAME03 = "ingame03";
    public const string SOUND_BOSS_FIGHT = "bossfight01";

    /// <summary>
    /// QUIET_MODE is stored under "quite_mod", so a saved setting is read back only with that exact
    /// string.
    /// </summary>
    public const string MUSIC_MUTE = "music_mute";
    public const string QUIET_MODE = "quite_mod";

    //Lab
    public const string LAB_STRING_LEVEL = "<size=35><color=white>{0}</color></size>/{1}";

    /// <summary>
    /// Store product ids are split by whether a purchase can be bought again. The arrays are static
    /// but not readonly, so any code can reassign or edit them at run time.
    /// </summary>
    public static string[] listPackageIdConsumable = 
        { "gempack01", "gempack02", "gempack03", "gempack04", "gempack05", "gempack06"
            , "gearpack01", "gempack07", "gearpack02", "gearpack03", "gearpack04" };
    public static string[] listPackageIdNonConsumable = { "unlimited_fuel01", "unlimited_fuel02", "unlimited_fuel03", "unlimited_fuel04"
    , "piggyupgrade01", "piggyupgrade02", "xmas2018", "car11", "car11sale", "crewpack01", "gunpack01", "gunpack02", "gunpack03", "x2_coin" };
    /// <summary>
    /// The value is drawn again on every read. UnityEngine.Random.Range(0, 2) with ints returns 0
    /// or 1, because the upper bound is excluded, so each of the two localized lines comes back
    /// about half the time.
    /// </summary>
    public static string GetRandomMascotTalkEndGame
    {
        get
        {
            // ToString on the enum gives the member name, such as "gameover_mascot_talk_1", and
            // that name is the key passed to Localization.Get.
            return UnityEngine.Random.Range(0, 2) == 0 ?
                            Localization.Get(KeyLocalizationConfig.gameover_mascot_talk_1.ToString()) : Localization.Get(KeyLocalizationConfig.gameover_mascot_talk_2.ToString());
        }
    }

    //Fb key
    public const string IS_RATED_5_STAR = "isRated5Star";

    //Remote Config key
    public const string REMOTE_VIDEO_ADS_CONTINUE_BUTTON = "video_ads_continue_button";
    /// <summary>
    /// REMOVE_NOTI holds "enable_noti", so the remote value is looked up by that string.
    /// </summary>
    public const string REMOVE_NOTI = "enable_noti";
    public const string REMOTE_VIDEO_ADS_REWARD_OFF = "video_ads_reward_off";
    public const string FREQUENCY_ADS_REWARD = "frequency_video_reward";
    public const string SHOW_GUN_DEMO = "show_gun_demo";
    //Car name
    public static string[] CAR_ANIM_SKIN_NAME = { "car1", "car3", "car4", "car8", "car2", "car5", "car6", "car7", "car9" };
    /// <summary>
    /// The animated car list above is not in numeric order: index 1 holds "car3" and index 4 holds
    /// "car2". CAR_SKIN_NAME has three entries, skin1 to skin3.
    /// </summary>
    public static string[] CAR_SKIN_NAME = { "skin1", "skin2", "skin3" };
}
