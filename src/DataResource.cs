/*
 * The menu's and HUD's art: reward icons and their fx, avatars, car animations, gun sprites by gun
 * set, enemy sprites by the player's vehicle, and the icons and button sprites of the panels.
 * listIconReward and listFxIconReward are indexed by (int)TypeGift, listBgItem by (int)TypeZone.
 */
using System.Collections.Generic;
using Sirenix.OdinInspector;
using Spine.Unity;
using UnityEngine;

[CreateAssetMenu(fileName = "DataResource", menuName = "Data/DataResource", order = 1)]
public class DataResource : SerializedScriptableObject
{
    [Header("Reward")]
    public Sprite[] listIconReward;
    public GameObject[] listFxIconReward;

    [Header("Avatar")]
    public Sprite[] listAvatarRival;
    public Sprite[] listAvatarBoss;

    [Header("Vehicle")]
    public SkeletonDataAsset[] listCarUIAnim;
    public SkeletonDataAsset[] listCarPlayAnim;
    public Sprite[] listShadowCar;
    public Sprite[] listIconCarLevelUp;
    public ListSpriteSkin[] listCarIndexSprite;
    public Sprite[] listGunSetSprite;
    public Dictionary<IndexGunSet, Sprite[]> lsMainGunHeads;
    public Dictionary<IndexGunSet, Sprite[]> lsMainGunPlinth;
    public Dictionary<IndexGunSet, Sprite[]> lsSideGunHeads;
    public Dictionary<IndexGunSet, Sprite[]> lsSideGunPlinth;
    public Dictionary<IndexGunSet, Dictionary<IdWeapon, Sprite>> spriteGuns;

    [Header("Enemy")]
    public Dictionary<IdEnemy, SpriteEnemyVehicle> spriteEnemys;
    public Dictionary<IdEnemy, Dictionary<IdVehicle, Sprite>> headLights;

    [Header("Drone")]
    public Sprite[] listDroneBigSize;
    public Sprite[] listRankDrone;
    public Sprite[] listImageLevelDrone;
    public Sprite imageDroneLocker;

    [Header("Map")]
    public Sprite[] listMapPreview;
    public Texture[] listBgItem;

    [Header("Shop")]
    public Sprite[] listBigGemPackAvatar;
    public Sprite[] listMiniGemPackAvatar;
    public Sprite[] listMiddleGemPackAvatar;
    public Sprite[] listSpecialGemPackAvatar;

    [Header("Icon")]
    public Sprite[] listSpriteNumberNofitication;
    public Sprite[] listIconMissions;
    public Sprite[] listIconJob;
    public Sprite[] listIconItem;
    public Sprite spriteTick;
    public Sprite spriteDunno;
    public Sprite sprFever;
    public Sprite sprFever2;
    public Sprite sprFeverUnlock;
    public Sprite sprFever2Unlock;
    public Sprite sprPiggy;
    public Sprite sprMission;
    public Sprite sprMissionAvaialble;
    public Sprite sprMissionNotAvaialble;
    public Sprite sprJobWaiting;
    public Sprite sprUp;
    public Sprite sprDown;

    [Header("Button")]
    public Sprite spriteButtonGray;
    public Sprite spriteButtonYellow;
    public Sprite spriteButtonPurple;
    public Sprite spriteButtonSelected;
    public Sprite spriteButtonUnSelect;
    public Material matGrayScale;

    /// <summary>
    /// The avatar of that index; an index out of the list (a saved one the list no longer has)
    /// gets the first, default avatar, as UserProfileController resets such an index to 0.
    /// </summary>
    public Sprite GetAvatarRival(int index)
    {
        if (index < 0 || index >= listAvatarRival.Length)
        {
            return listAvatarRival[0];
        }
        return listAvatarRival[index];
    }
}
