/*
 * Target of a boss "move to point" (InfoMoveInState.moveToPoint): a lane and a y, which
 * BossHMoveController turns into a position through LaneRacingController.GetPosLane.
 */
public class MoveToPoint
{
    public PositionMove posMove;
}
