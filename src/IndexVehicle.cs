/*
 * One member per vehicle plus a last one (DataInputController.OnValidateDataVehicle).
 */
public enum IndexVehicle
{
    INDEX_0,
    INDEX_1,
    INDEX_2,
    INDEX_3,
    INDEX_4,
    INDEX_5,
    INDEX_6,
    INDEX_7,
    INDEX_8,
    COUNT
}
