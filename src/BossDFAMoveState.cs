/*
 * Move state of the DFA boss. The DFA reads nothing of its own from the move data: it comes
 * straight down the lane it spawned in, to the height of its pattern's first point (else the upper
 * half of the view), and then its attack states and move controller take over (base state).
 */
using UnityEngine;
public class BossDFAMoveState : BossMoveState
{
    protected override Vector3 GetPosAppear()
    {
        Vector3 pos = boss.mTrans.position;
        pos.y = base.GetPosAppear().y;
        return pos;
    }
}
