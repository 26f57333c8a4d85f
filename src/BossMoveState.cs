/*
 * Move state of a boss (DataBossState). The boss comes in from above at speedAppear to the first
 * point of its pattern, then StartPlay makes it vulnerable. A boss with its own attack states
 * (AbsBossHController) is then left to them: isCanRunAttack starts its skills and its own move
 * controller. Any other boss patrols the pattern's listPointMove (lane and y) at speedChangeLane,
 * turning its skeleton toward each move, and fires on reaching each point; after numberPatternPlay
 * rounds it rests timeTakeARestBetweenPattern seconds. Its gun aims at the player's car all along.
 * SetIndexPattern switches the pattern when the boss's hp changes it.
 */
using UnityEngine;
public class BossMoveState : AbsEnemyState
{
    protected AbsBossController boss;
    protected InfoPattern infoPattern;
    protected Vector3 posTarget;
    protected int indexPoint;
    protected int numberPatternPlayed;
    protected float timeRest;
    protected bool isAppear;
    protected bool isMoving;

    public override void Init(StateControllerFsm stateController)
    {
        base.Init(stateController);
        boss = (AbsBossController)enemyController;
    }

    public override void StartState()
    {
        base.StartState();
        isAppear = true;
        SetIndexPattern(boss.typePattern);
        posTarget = GetPosAppear();
    }

    public virtual void SetIndexPattern(TypePattern typePattern)
    {
        infoPattern = null;
        if (boss.dataBossMove != null && boss.dataBossMove.listPattern != null && boss.dataBossMove.listPattern.ContainsKey(typePattern))
        {
            infoPattern = boss.dataBossMove.listPattern[typePattern];
        }
        indexPoint = 0;
        numberPatternPlayed = 0;
        timeRest = 0;
        isMoving = false;
        if (!isAppear && !IsSelfAttack())
        {
            MoveToPoint(indexPoint);
        }
    }

    public override void UpdateState()
    {
        if (!isStartState)
            return;
        boss.HanderGunDirection();
        if (isAppear)
        {
            UpdateAppear();
            return;
        }
        if (!IsSelfAttack())
        {
            UpdatePatrol();
        }
    }

    /// <summary>
    /// The first point of the pattern; without one, straight down to the upper half of the view.
    /// </summary>
    protected virtual Vector3 GetPosAppear()
    {
        if (HasPoints())
        {
            return GetPosPoint(0);
        }
        Vector3 pos = boss.mTrans.position;
        pos.y = boss.sceneController.cameraFollow.orthographicSize * 0.5f;
        return pos;
    }

    protected virtual void UpdateAppear()
    {
        boss.mTrans.position = Vector3.MoveTowards(boss.mTrans.position, posTarget, boss.dataBossMove.speedAppear * Time.deltaTime);
        if (boss.mTrans.position == posTarget)
        {
            isAppear = false;
            OnAppearDone();
        }
    }

    protected virtual void OnAppearDone()
    {
        boss.StartPlay();
        AbsBossHController bossH = boss as AbsBossHController;
        if (bossH != null)
        {
            bossH.isCanRunAttack = true;
            return;
        }
        // The boss stands on the first point.
        indexPoint = 0;
        OnArrivePoint();
    }

    protected virtual void UpdatePatrol()
    {
        if (!HasPoints())
            return;
        if (timeRest > 0)
        {
            timeRest -= Time.deltaTime;
            return;
        }
        if (isMoving)
        {
            boss.mTrans.position = Vector3.MoveTowards(boss.mTrans.position, posTarget, infoPattern.speedChangeLane * Time.deltaTime);
            if (boss.mTrans.position == posTarget)
            {
                isMoving = false;
                OnArrivePoint();
            }
            return;
        }
        if (CanLeavePoint())
        {
            GoNextPoint();
        }
    }

    /// <summary>
    /// After the last point a round is done; numberPatternPlay rounds earn a rest before the next.
    /// </summary>
    protected virtual void GoNextPoint()
    {
        indexPoint++;
        if (indexPoint >= infoPattern.listPointMove.Count)
        {
            indexPoint = 0;
            numberPatternPlayed++;
            if (numberPatternPlayed >= infoPattern.numberPatternPlay)
            {
                numberPatternPlayed = 0;
                timeRest = infoPattern.timeTakeARestBetweenPattern;
            }
        }
        MoveToPoint(indexPoint);
    }

    /// <summary>
    /// A point the boss already stands on is no move, so it does not fire again there.
    /// </summary>
    protected virtual void MoveToPoint(int index)
    {
        if (!HasPoints())
            return;
        posTarget = GetPosPoint(index);
        isMoving = boss.mTrans.position != posTarget;
        // The gun aims again on the way to the next point.
        boss.canUpdateAngleGun = true;
        if (isMoving)
        {
            SetUpAniMove(boss.mTrans.position, posTarget);
        }
    }

    protected virtual void SetUpAniMove(Vector3 currentPos, Vector3 targetPos)
    {
        if (boss.aniController == null)
            return;
        float timeMove = Vector2.Distance(currentPos, targetPos) / infoPattern.speedChangeLane;
        if (currentPos.x < targetPos.x)
        {
            boss.aniController.GoRight(timeMove);
        }
        else if (currentPos.x > targetPos.x)
        {
            boss.aniController.GoLeft(timeMove);
        }
        else
        {
            boss.aniController.RunMode();
        }
    }

    protected virtual void OnArrivePoint()
    {
        boss.Shoot();
    }

    protected virtual bool CanLeavePoint()
    {
        return true;
    }

    /// <summary>
    /// A boss with its own attack states runs them and moves itself once it has come in.
    /// </summary>
    protected bool IsSelfAttack()
    {
        return boss is AbsBossHController;
    }

    protected bool HasPoints()
    {
        return infoPattern != null && infoPattern.listPointMove != null && infoPattern.listPointMove.Count > 0;
    }

    protected Vector3 GetPosPoint(int index)
    {
        PositionMove positionMove = infoPattern.listPointMove[index];
        Vector3 pos = boss.mTrans.position;
        pos.x = boss.sceneController.laneRacingController.GetPosLane(positionMove.lane).x;
        pos.y = positionMove.y;
        return pos;
    }
}
