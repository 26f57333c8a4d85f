/*
 * Parameters of a boss looping on an ellipse (DataInfoAttackBoss.moveEllipse, InfoMoveInState).
 */
public class MoveEllipse
{
    public float speed;
}
