/*
 * Wraps Unity PlayerPrefs, and PlayerPrefsX for long and bool values, behind typed getters and
 * setters that each build a storage key by formatting one of the key templates declared near the
 * bottom. The template is formatted with an id, an index or an enum value. For example,
 * SetLevelDrone(3, 2) writes 2 under "levelDrone3", and GetLevelDrone(3) reads it back, returning
 * 1 if the key is absent. The user-data setters write the value, notify UpdateData subscribers and
 * then save. Many other setters save at once, but the rival, boss score, first-time-update,
 * level-exp, install-day and generic key/value setters do not, so their values reach disk only on
 * a later PlayerPrefs.Save or when Unity saves on quit. Shared state is the static templates, the
 * UpdateData delegate and one reusable FastString buffer for job keys.
 */
using System;
using UnityEngine;
public static class PlayerPrefManager
{
    public delegate void SimpleMethod(USER_DATA_SIMPLE typeUpdate);
    /// <summary>
    /// Each of the four user-data setters calls this with the enum member it just wrote. It stays
    /// null until someone subscribes, which is why every call site checks for null. Because it is a
    /// public field rather than an event, any code can overwrite or clear the whole subscriber list
    /// by assignment.
    /// </summary>
    public static PlayerPrefManager.SimpleMethod UpdateData;

    public static int GetDataUserSimple(USER_DATA_SIMPLE userData, int defaultData = 0)
    {
        // String.Format renders a named enum member by its name, so a member named Gold would map
        // to "keyDataSimpleUserGold". Renaming a member therefore moves its data to a new key and
        // leaves the old value behind.
        return PlayerPrefs.GetInt(String.Format(keyDataUserSimple, userData), defaultData);
    }
    public static long GetDataUserSimpleLong(USER_DATA_SIMPLE userData, long defaultData = 0)
    {
        // PlayerPrefs has no long accessor, so this goes through PlayerPrefsX. The int, long,
        // float and string variants all derive the same key for a given member, so each member
        // should be read with the type it was written with.
        return PlayerPrefsX.GetLong(String.Format(keyDataUserSimple, userData), defaultData);
    }
    public static float GetDataUserSimpleFloat(USER_DATA_SIMPLE userData, float defaultData = 0)
    {
        return PlayerPrefs.GetFloat(String.Format(keyDataUserSimple, userData), defaultData);
    }

    /// <summary>
    /// A missing key returns the literal "Kakashi" unless the caller passes its own default.
    /// </summary>
    public static string GetDataUserSimpleString(USER_DATA_SIMPLE userData, string defaultData = "Kakashi")
    {
        return PlayerPrefs.GetString(String.Format(keyDataUserSimple, userData), defaultData);
    }

    public static void SetDataUserSimple(USER_DATA_SIMPLE userData, int amount)
    {
        // The value is written first so that listeners reading it inside the callback see the new
        // value. Save runs last, so if a listener throws, Save is not reached for this call.
        PlayerPrefs.SetInt(String.Format(keyDataUserSimple, userData), amount);
        if (UpdateData != null)
            UpdateData(userData);
        PlayerPrefs.Save();
    }
    public static void SetDataUserSimpleLong(USER_DATA_SIMPLE userData, long amount)
    {
        PlayerPrefsX.SetLong(String.Format(keyDataUserSimple, userData), amount);
        if (UpdateData != null)
            UpdateData(userData);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// This is a float overload of the int setter above, so an integer literal such as 5 binds to
    /// the int version. Pass 5f to store a float that GetDataUserSimpleFloat can read.
    /// </summary>
    public static void SetDataUserSimple(USER_DATA_SIMPLE userData, float amount)
    {
        PlayerPrefs.SetFloat(String.Format(keyDataUserSimple, userData), amount);
        if (UpdateData != null)
            UpdateData(userData);
        PlayerPrefs.Save();
    }

    public static void SetDataUserSimpleString(USER_DATA_SIMPLE userData, string amount)
    {
        PlayerPrefs.SetString(String.Format(keyDataUserSimple, userData), amount);
        if (UpdateData != null)
            UpdateData(userData);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Armor and machine-gun levels start at 1 when nothing is stored, unlike the extra and
    /// advanced gun levels further down.
    /// </summary>
    public static int GetLevelArmorVehicle(int id, int defaultData = 1)
    {
        return PlayerPrefs.GetInt(String.Format(keyLevelArmorVehicle, id), defaultData);
    }

    public static void SetLevelArmorVehicle(int id, int level)
    {
        PlayerPrefs.SetInt(String.Format(keyLevelArmorVehicle, id), level);
        PlayerPrefs.Save();
    }

    public static int GetLevelMachineGunVehicle(int id, int defaultData = 1)
    {
        return PlayerPrefs.GetInt(String.Format(keyLevelMachineGunVehicle, id), defaultData);
    }

    public static void SetLevelMachineGunVehicle(int id, int level)
    {
        PlayerPrefs.SetInt(String.Format(keyLevelMachineGunVehicle, id), level);
        PlayerPrefs.Save();
    }

    public static bool GetUnlockStateSkin(int id, int index)
    {
        // The key takes two placeholders, so id 2 with index 3 gives "keyLevelSkinCar2Index3".
        // Only a stored 1 counts as unlocked.
        return PlayerPrefs.GetInt(String.Format(keyLevelSkinCar, id, index), 0) == 1;
    }

    public static void SetUnlockStateSkin(int id, int index)
    {
        // This only ever writes 1, so no method in this class can lock a skin again.
        PlayerPrefs.SetInt(String.Format(keyLevelSkinCar, id, index), 1);
        PlayerPrefs.Save();
    }

    public static int GetCurrentSkin(int id)
    {
        // When nothing is stored, skin index 0 is the current skin.
        return PlayerPrefs.GetInt(String.Format(keyCurrentSkinCar, id), 0);
    }

    public static void SetCurrentSkin(int id, int index)
    {
        PlayerPrefs.SetInt(String.Format(keyCurrentSkinCar, id), index);
        PlayerPrefs.Save();
    }

    public static int GetLevelExtraGunVehicle(int id)
    {
        // The extra and advanced gun levels default to 0 and, unlike the armor level, accept no
        // caller-supplied default.
        return PlayerPrefs.GetInt(String.Format(keyLevelExtraGunVehicle, id), 0);
    }

    public static void SetLevelExtraGunVehicle(int id, int level)
    {
        PlayerPrefs.SetInt(String.Format(keyLevelExtraGunVehicle, id), level);
        PlayerPrefs.Save();
    }

    public static int GetLevelAdvanceGunVehicle(int id)
    {
        return PlayerPrefs.GetInt(String.Format(keyLevelAdvanceGunVehicle, id), 0);
    }

    public static void SetLevelAdvanceGunVehicle(int id, int level)
    {
        PlayerPrefs.SetInt(String.Format(keyLevelAdvanceGunVehicle, id), level);
        PlayerPrefs.Save();
    }

    public static int GetIndexGunSetVehicle(int id)
    {
        // The stored gun-set index defaults to 0 when the vehicle has none.
        return PlayerPrefs.GetInt(String.Format(keyIndexGun, id), 0);
    }

    public static void SetIndexGunSetVehicle(int id, int index)
    {
        PlayerPrefs.SetInt(String.Format(keyIndexGun, id), index);
        PlayerPrefs.Save();
    }

    public static int GetQuantityVehicle(int id, int defaultData = 0)
    {
        return PlayerPrefs.GetInt(String.Format(keyQuantityVehicle, id), defaultData);
    }

    public static void SetQuantityVehicle(int id, int quantity)
    {
        PlayerPrefs.SetInt(String.Format(keyQuantityVehicle, id), quantity);
        PlayerPrefs.Save();
    }

    public static int GetLevelDrone(int id, int defaultData = 1)
    {
        // The drone level and rank default to 1, while quantities default to 0.
        return PlayerPrefs.GetInt(String.Format(keyLevelDrone, id), defaultData);
    }

    public static void SetLevelDrone(int id, int level)
    {
        PlayerPrefs.SetInt(String.Format(keyLevelDrone, id), level);
        PlayerPrefs.Save();
    }

    public static int GetRankDrone(int id, int defaultData = 1)
    {
        return PlayerPrefs.GetInt(String.Format(keyRankDrone, id), defaultData);
    }

    public static void SetRankDrone(int id, int rank)
    {
        PlayerPrefs.SetInt(String.Format(keyRankDrone, id), rank);
        PlayerPrefs.Save();
    }

    public static int GetQuantityDrone(int id, int defaultData = 0)
    {
        return PlayerPrefs.GetInt(String.Format(keyQuantityDrone, id), defaultData);
    }

    public static void SetQuantityDrone(int id, int quantity)
    {
        PlayerPrefs.SetInt(String.Format(keyQuantityDrone, id), quantity);
        PlayerPrefs.Save();
    }

    public static int GetQuantityAvatar(int id, int defaultData = 0)
    {
        return PlayerPrefs.GetInt(String.Format(keyQuantityAvatar, id), defaultData);
    }

    public static void SetQuantityAvatar(int id, int quantity)
    {
        PlayerPrefs.SetInt(String.Format(keyQuantityAvatar, id), quantity);
        PlayerPrefs.Save();
    }

    public static int GetQuantityGunSet(int id, int defaultData = 0)
    {
        return PlayerPrefs.GetInt(String.Format(keyQuantityGunSet, id), defaultData);
    }

    public static void SetQuantityGunSet(int id, int quantity)
    {
        PlayerPrefs.SetInt(String.Format(keyQuantityGunSet, id), quantity);
        PlayerPrefs.Save();
    }

    public static int GetQuantityPickUp(int id, int defaultData = 0)
    {
        return PlayerPrefs.GetInt(String.Format(keyQuantityPickUp, id), defaultData);
    }

    public static void SetQuantityPickUp(int id, int quantity)
    {
        PlayerPrefs.SetInt(String.Format(keyQuantityPickUp, id), quantity);
        PlayerPrefs.Save();
    }

    public static int GetLevelPickUp(int id, int defaultData = 1)
    {
        // This shares "levelItem{0}" with SetLevelPickUP. The pick-up data is stored under "Item"
        // keys, so any code reading the raw keys must use those strings.
        return PlayerPrefs.GetInt(String.Format(keyLevelPickUp, id), defaultData);
    }

    public static void SetLevelPickUP(int id, int level)
    {
        PlayerPrefs.SetInt(String.Format(keyLevelPickUp, id), level);
        PlayerPrefs.Save();
    }

    public static int GetQuantityJob(int id, int defaultData = 0)
    {
        // No format template is used here. The id is appended straight after "quantityJob" in the
        // shared buffer, which is cleared first so that id 7 yields "quantityJob7" and not text
        // left over from an earlier key.
        return PlayerPrefs.GetInt(fastStringPrefManager.Clear().Append(keyQuantityJob).Append(id).ToString(), defaultData);
    }

    public static void SetQuantityJob(int id, int quantity)
    {
        PlayerPrefs.SetInt(fastStringPrefManager.Clear().Append(keyQuantityJob).Append(id).ToString(), quantity);
        PlayerPrefs.Save();
    }


    /// <summary>
    /// This single static buffer, constructed with 32, is reused by both job methods on every call
    /// instead of allocating a new string builder.
    /// </summary>
    private static FastString fastStringPrefManager = new FastString(32);
    /// <summary>
    /// The generic pass-throughs below use caller-supplied keys as-is and never call Save.
    /// </summary>
    public static void SetString(string key, string value)
    {
        PlayerPrefs.SetString(key, value);
    }

    public static string GetString(string key, string defaultValue = "")
    {
        return PlayerPrefs.GetString(key, defaultValue);
    }

    public static void SetInt(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
    }

    public static int GetInt(string key, int defaultValue = 0)
    {
        return PlayerPrefs.GetInt(key, defaultValue);
    }

    public static void SetFloat(string key, float value)
    {
        PlayerPrefs.SetFloat(key, value);
    }

    public static float GetFloat(string key, float defaultValue = 0)
    {
        return PlayerPrefs.GetFloat(key, defaultValue);
    }

    public static string GetRivalName(int id, string defaultData = "Guest")
    {
        // Rival ids are zero-padded to two digits, so id 5 gives "rivalName05" while id 123 gives
        // "rivalName123". None of the rival setters saves immediately.
        return PlayerPrefs.GetString(String.Format(keyRivalName, id.ToString("00")), defaultData);
    }

    public static void SetRivalName(int id, string name)
    {
        PlayerPrefs.SetString(String.Format(keyRivalName, id.ToString("00")), name);
    }

    public static int GetRivalScore(int id, int defaultData = 0)
    {
        return PlayerPrefs.GetInt(String.Format(keyRivalScore, id.ToString("00")), defaultData);
    }

    public static void SetRivalScore(int id, int score)
    {
        PlayerPrefs.SetInt(String.Format(keyRivalScore, id.ToString("00")), score);
    }

    public static int GetRivalIdSprite(int id, int defaultData = 0)
    {
        return PlayerPrefs.GetInt(String.Format(keyRivalIdSprite, id.ToString("00")), defaultData);
    }

    public static void SetRivalIdSprite(int id, int idSprite)
    {
        PlayerPrefs.SetInt(String.Format(keyRivalIdSprite, id.ToString("00")), idSprite);
    }

    public static void SetNumberRival(int numberRival)
    {
        // This count is stored separately from the per-rival keys, and nothing here checks it
        // against the ids actually written.
        PlayerPrefs.SetInt(keyNumberRival, numberRival);
    }

    public static int GetNumberRival()
    {
        return PlayerPrefs.GetInt(keyNumberRival, 0);
    }

    public static bool IsRivalPlayed(int id, int defaultData = 0)
    {
        // This returns false for a rival that was never marked.
        return PlayerPrefsX.GetBool(String.Format(keyRivalPlayed, id.ToString("00")), false);
    }

    public static void SetRivalPlayed(int id, bool isPlayed)
    {
        PlayerPrefsX.SetBool(String.Format(keyRivalPlayed, id.ToString("00")), isPlayed);
    }

    public static bool IsRivaBoss(int id)
    {
        return PlayerPrefsX.GetBool(String.Format(keyRivalBoss, id.ToString("00")), false);
    }

    public static void SetRivalBoss(int id, bool isRivalBoss)
    {
        PlayerPrefsX.SetBool(String.Format(keyRivalBoss, id.ToString("00")), isRivalBoss);
    }

    public static int GetRivalScoreChange(int id, int defaultData = 0)
    {
        return PlayerPrefs.GetInt(String.Format(keyRivalScoreChange, id.ToString("00")), defaultData);
    }

    public static void SetRivalScoreChange(int id, int scoreChange)
    {
        PlayerPrefs.SetInt(String.Format(keyRivalScoreChange, id.ToString("00")), scoreChange);
    }

    public static bool IsFirstTimeUpdate(string version)
    {
        // The flag defaults to true, so each distinct version string counts as a first update
        // until MarkAsNotFirstTimeUpdate stores false under that version's own key.
        return PlayerPrefsX.GetBool(String.Format(keyFirstTimeUpdateGame, version), true);
    }
    public static void MarkAsNotFirstTimeUpdate(string version)
    {
        PlayerPrefsX.SetBool(String.Format(keyFirstTimeUpdateGame, version), false);
    }

    public static string STRING_REPLACE = "{0}";
    public static string keyVersionInstallGame = "keyVersionInstallGame";
    public static string keyDayInstallGame = "keyDayInstallGame";
    public static string keyDayOutGame = "keyDayOutGame";
    /// <summary>
    /// The templates are public, mutable static strings. Assigning a new value changes every key
    /// derived from it from then on, and data stored under the old key is no longer found.
    /// </summary>
    public static string keyDataUserSimple = "keyDataSimpleUser{0}";
    public static string keyQuantityVehicle = "quantityVehicle{0}";

    public static string keyLevelArmorVehicle = "levelVehicleArmor{0}";
    public static string keyLevelMachineGunVehicle = "levelVehicleMachineGun{0}";
    public static string keyLevelSkinCar = "keyLevelSkinCar{0}Index{1}";
    public static string keyCurrentSkinCar = "keyCurrentSkinCar{0}";

    public static string keyLevelExtraGunVehicle = "levelVehicleExtraGun{0}";
    public static string keyLevelAdvanceGunVehicle = "levelVehicleAdvanceGun{0}";
    public static string keyIndexGun = "levelIndexGun{0}";

    public static string keyQuantityDrone = "quantityDrone{0}";
    public static string keyRankDrone = "rankDrone{0}";
    public static string keyLevelDrone = "levelDrone{0}";
    
    public static string keyQuantityPickUp = "quantityItem{0}";
    public static string keyLevelPickUp = "levelItem{0}";


    public static string keyQuantityGunSet = "quantityGunSet{0}";

    public static string keyRivalName = "rivalName{0}";
    public static string keyRivalScore = "rivalScore{0}";
    public static string keyRivalIdSprite = "rivalIdSprite{0}";
    public static string keyRivalPlayed = "rivalPlayed{0}";
    public static string keyRivalBoss = "rivalBoss{0}";
    public static string keyNumberRival = "rivalNumber";
    public static string keyRivalScoreChange = "rivalScoreChange{0}";

    public static string keyQuantityJob = "quantityJob";

    public static string keyStarCamapaign = "starCampaign{0}";

    public static string keyQuestLevelCurrent = "questLevelCurrent{0}";
    public static string keyQuestQuantity = "questQuantity{0}";
    public static string keyQuestIsComplete = "questCompelete{0}";

    public static string keyQuantityAllProductShop = "quantityProductsShop";
    public static string keyIDProductShop = "keyProductShop{0}";
    public static string keyTypeProductShop = "keyTypeProductShop{0}";
    public static string keyIsBuyedProductShop = "keyIsBuyedProductShop{0}";

    public static string keyBossScore = "keyBossScore{0}";

    public static string keyFirstTimePlay = "KeyFirstTimePlayGame";
    public static string keyFirstTimeUpdateGame = "KeyFirstTimeUpdate{0}";

    public static string keyQuantityAvatar = "quantityAvatar{0}";

    public static string keyLogLevelExp = "KeyLogLevelExp{0}";

    public static void SetVersionInstallGame(string id)
    {
        // Unlike the install-day setter, this one saves immediately.
        PlayerPrefs.SetString(keyVersionInstallGame, id);
        PlayerPrefs.Save();
    }

    public static string GetVersionInstallGame()
    {
        return PlayerPrefs.GetString(keyVersionInstallGame, string.Empty);
    }

    public static DateTime GetDayInstallGame()
    {
        // The date is stored as the ToBinary long written out as a string. A missing key yields
        // the current time, so day counts come out as 0 until SetDayInstallGame runs. A stored
        // string that is not numeric makes long.Parse throw.
        return PlayerPrefs.HasKey(keyDayInstallGame) ? DateTime.FromBinary(long.Parse(PlayerPrefs.GetString(keyDayInstallGame)))
            : DateTime.Now;
    }

    public static void SetDayInstallGame()
    {
        // ToBinary keeps the DateTime Kind, so the local time stored here comes back as local time
        // through FromBinary.
        PlayerPrefs.SetString(keyDayInstallGame, DateTime.Now.ToBinary().ToString());
    }

    public static int GetDayLoginFromInstallGame()
    {
        // TimeSpan.Days truncates, so an install 36 hours ago reports 1 day and one 23 hours ago
        // reports 0.
        return (DateTime.Now - GetDayInstallGame()).Days;
    }

    public static bool IsLogedPassLevelExp(int levelExp)
    {

        // This defaults to false, so a level counts as not yet logged until it is marked.
        return PlayerPrefsX.GetBool(String.Format(keyLogLevelExp, levelExp), false);
    }
    public static void MarkLogedPassLevelExp(int levelExp)
    {
        // The check skips the write once a level is marked, so repeated calls leave the stored
        // true unchanged.
        if (!IsLogedPassLevelExp(levelExp))
            PlayerPrefsX.SetBool(String.Format(keyLogLevelExp, levelExp), true);
    }

    public static DateTime DayNearestOutGame
    {
        get
        {
            // This uses the same binary-string encoding as the install day, but parses it with
            // Convert.ToInt64.
            if (PlayerPrefs.HasKey(PlayerPrefManager.keyDayOutGame))
            {
                var _binData = Convert.ToInt64(PlayerPrefs.GetString(PlayerPrefManager.keyDayOutGame));
                var _lastTime = DateTime.FromBinary(_binData);
                return _lastTime;
            }
            // When no exit time is stored, this falls back to UnbiasedTime.Instance.Now rather
            // than DateTime.Now.
            return UnbiasedTime.Instance.Now;
        }
        set
        {
            // Unlike SetDayInstallGame, this setter saves immediately.
            PlayerPrefs.SetString(PlayerPrefManager.keyDayOutGame, value.ToBinary().ToString());
            PlayerPrefs.Save();
        }
    }

    public static int GetScoreBoss(int levelBoss)
    {
        string _key = String.Format(keyBossScore, levelBoss);
        // The HasKey check is what allows -1 to mean "no score recorded", separate from a real
        // stored score of 0. GetInt's default alone could not tell these cases apart.
        if (PlayerPrefs.HasKey(_key))
        {
            return PlayerPrefs.GetInt(_key, 0);
        }
        return -1;
    }

    public static void SetScoreBoss(int levelBoss, int scoreBoss)
    {
        string _key = String.Format(keyBossScore, levelBoss);
        // No Save follows here, so the score persists only when something else saves.
        PlayerPrefs.SetInt(_key, scoreBoss);
    }
}
