/*
 * Lobby display constants: the interval for showing the special offer, and the colours used for HP
 * bars.
 */
using UnityEngine;

public static class DataConfigLobby
{
    #region Soo luong so vs so chay map
    public const int INTERVAL_TIME_SHOW_SPECIAL_OFFER = 3;
    #endregion

    #region Color Hp bar

    /// <summary>
    /// The three-argument constructor leaves alpha at 1.
    /// </summary>
    public static Color COLOR_BLUE = new Color(0.03f, 0.745f, 1f);
    public static Color COLOR_YELLOW = new Color(1f, 1f, 0.247f, 1f);
    public static Color COLOR_GREEN = new Color(0.66f, 1f, 0.03f, 1f);
    public static Color COLOR_PURPLE = new Color(0, 1f, 0.8f, 1f);
    public static Color COLOR_PINK = new Color(0.95f, 0f, 1f, 1f);

    #endregion
}
