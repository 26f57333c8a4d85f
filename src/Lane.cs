/*
 * LANE_1 to LANE_5 index LaneRacingController.tempPosSpawn; OUT_LEFT is no lane.
 */
public enum Lane
{
    LANE_1,
    LANE_2,
    LANE_3,
    LANE_4,
    LANE_5,
    OUT_LEFT
}
