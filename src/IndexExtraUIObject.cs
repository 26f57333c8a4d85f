/*
 * Index into UISceneMenuController.listExtraUIInstace, the one slot space shared with
 * IndexExtraUIObject, ExtraPanelID, ExtraScreenNameType and the literal panel numbers.
 * Literal slots: 0 garage, 1 jobs, 2 result, 3 drone chest, 5 settings, 6 avatars, 8 quit,
 * 9-14 tutorials, 15 daily video, 18-20 piggy, 22 chest result; GROUND_LEVEL is the map (4).
 */
public enum IndexExtraUIObject
{
    GROUND_LEVEL = 4,
    LEVEL_UP = 7,
    COMPLETE_TASK = 11,
    DAILY_CHECK_IN = 16,
    POP_UP_BUY_CAR = 24,
    POP_UP_BUY_PACK_3_DRONE = 25,
    VIDEO_REWARD_OFFER_1 = 26,
    VIDEO_REWARD_OFFER_2 = 27,
    VIDEO_REWARD_OFFER_3 = 28,
    VIDEO_REWARD_OFFER_4 = 29
}
