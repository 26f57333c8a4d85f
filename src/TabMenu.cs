/*
 * Main tab index: 0 lab, 1 crew, 2 garage, 3 ranking, 4 shop.
 */
public enum TabMenu
{
    Profile = 4
}
