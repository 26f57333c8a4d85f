/*
 * Index of the NPC that TutMissionView shows.
 */
public enum NPCShowMission
{
    NPC_0
}
