/// <summary>
/// Control modes: SWIPE is 0 and TOUCH is 1.
/// </summary>
public enum TypeControl
{
    SWIPE,
    TOUCH
}
