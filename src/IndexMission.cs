/*
 * Index into DataResource.listIconMissions; the last member is not a mission
 * (DataInputController.OnValidateMission).
 */
public enum IndexMission
{
    INDEX_0,
    COUNT
}
