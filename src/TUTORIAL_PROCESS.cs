/*
 * Saved as an int (default 0); INTRODUCTION_AFTER_CHOOSING_VEHICLE equals tutorial step 1.
 */
public enum TUTORIAL_PROCESS
{
    NONE = 0,
    INTRODUCTION_AFTER_CHOOSING_VEHICLE = 1,
    TUT_2 = 2,
    TUT_2_1 = 3,
    TUT_3 = 4
}
