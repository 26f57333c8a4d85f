/*
 * Pooled bullet with a trail. Disabling it sets the trail time to zero, and 0.05 seconds after
 * Init the time is restored to mTime, so a reused bullet starts with no trail. Init fixes damage
 * at 1. Each move step swaps a homing target that has gone inactive for the nearest enemy.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class TempestBullet : UbhBullet
{
    [SerializeField]
    private TrailRenderer mTrail;
    protected float mTime = 0.22f;
    public ScenePlayController sceneController {get;set;}
    public override void OnDisable()
    {
        if(mTrail != null)
        {
            mTrail.time = 0f;
        }
        base.OnDisable();
    }

    IEnumerator ResetTrails()
    {
        yield return Yielders.Get(0.05f);
        mTrail.time = mTime;
    }
    public override void Init(UnityEngine.Object character)
    {
        base.Init(character);
        damage = 1f;
        if(mTrail != null)
        {
            StartCoroutine(ResetTrails());
        }
    }

    public override void UpdateMove()
    {
        base.UpdateMove();
        ChangeHoming();
    }

    private void ChangeHoming()
    {
        if(!m_homing)
        {
            return;
        }

        // A null target is left as it is; only a target whose object is inactive gets replaced.
        if(m_homingTarget == null)
        {
            return;
        }

        if(m_homingTarget.gameObject.activeSelf)
        {
            return;
        }
        m_homingTarget = null;
        m_homingTarget = ScenePlayController.instance.GetNearestEnemy(transform);
    }
}
