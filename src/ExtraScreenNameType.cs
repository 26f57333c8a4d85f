/*
 * Index into UISceneMenuController.listExtraUIInstace, the one slot space shared with
 * IndexExtraUIObject, ExtraPanelID, ExtraScreenNameType and the literal panel numbers.
 */
public enum ExtraScreenNameType
{
    UNLOCK_NEW_CAr = 21,
    UNLOCK_FEVER = 23
}
