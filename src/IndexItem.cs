/*
 * One member per pick-up (DataInputController.OnValidatePickUp).
 */
public enum IndexItem
{
    INDEX_0,
    INDEX_1,
    INDEX_2,
    INDEX_3,
    INDEX_4,
    INDEX_5,
    INDEX_6
}
