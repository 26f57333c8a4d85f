/*
 * Index into UISceneMenuController.listMainScreenController.
 */
public enum ScreenID
{
    LOBBY_DETAIL = 2
}
