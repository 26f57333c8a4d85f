/*
 * Consecutive from 0: the next pattern is typePattern + 1.
 */
public enum TypePattern
{
    Pattern1,
    Pattern2,
    Pattern3,
    Pattern4,
    Pattern5,
    Pattern6,
    Pattern7
}
