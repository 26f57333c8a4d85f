/*
 * Index into UISceneMenuController.listExtraUIInstace, the one slot space shared with
 * IndexExtraUIObject, ExtraPanelID, ExtraScreenNameType and the literal panel numbers.
 */
public enum ExtraPanelID
{
    RATE_GAME = 17
}
