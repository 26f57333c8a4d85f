/// <summary>
/// The one reason for spending gear, open_box, with value 0.
/// </summary>
public enum ReasonSpentGear
{
    open_box
}
