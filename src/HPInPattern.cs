/*
 * A boss pattern with the HP share (0-1) at or below which it plays; AbsBossHController sorts
 * these from high to low (Helper.SelectionSortPattern) to pick the pattern for the current HP.
 */
public class HPInPattern
{
    public float HP;
    public TypePattern typePattern;
}
