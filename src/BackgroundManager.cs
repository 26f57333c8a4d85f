/*
 * Moves the main and extra scrolling backgrounds through two modes, chosen each frame by
 * UpdateFrame from stageBg. In LOOP the textures scroll and the run distance grows by the road
 * step, which is passed on to game speed and game events. In MOVE the background transforms slide
 * down by the road step until 23 units have been covered, then LOOP resumes. The FEVER2 bonus
 * start and end both switch to MOVE: the start first places the extra background above, and the
 * end first places the main one there. InitFirst must run before UpdateFrame, since it binds the
 * speed source and the event listeners.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BackgroundManager : MonoBehaviour
{
    ScenePlayController scenePlayController;
    StepMoveEnemyManager stepSpeedManager;
    [SerializeField]
    StateBg stageBg;

    /// <summary>
    /// Not read anywhere in this class.
    /// </summary>
    private static readonly float TIME_DELAY_MOVE_BG = 0.5f;
    public ScrollBackground scrollBackgroundMain;
    public ScrollBackground scrollBackgroundExtra;

    /// <summary>
    /// canLoopMainBg and canLoopExtraBg are only ever assigned here; no branch reads them.
    /// </summary>
    bool canLoopMainBg;
    bool canLoopExtraBg;
    bool canStart;
    bool canUpdateExtraBg;
    bool startBonusLevel;
    /// <summary>
    /// Starts true, so distance grows from the first LOOP frame until DelayUpdateDistance(true) is
    /// called.
    /// </summary>
    bool canUpdateDistance = true;
    /// <summary>
    /// Sum of stepRoadSpeed over LOOP frames; it is reset to 0 on the first swipe, so anything
    /// gathered before that is dropped.
    /// </summary>
    float distance;

    /// <summary>
    /// Slide length for MOVE, and also the y at which a background is placed before it slides in.
    /// </summary>
    private float factorScaleBG;
    private Vector3 v3_PosStartExtraBg;

    /// <summary>
    /// Distance already covered by the current MOVE; it is reset to 0 when the slide ends.
    /// </summary>
    private float tempDistanceMove;
    private Vector3 v3_TempPosMoveMainBg;
    private Vector3 v3_TempPosMoveAdvanceBg;

    public void InitFirst(ScenePlayController scenePlayController)
    {
        this.scenePlayController = scenePlayController;
        this.stepSpeedManager = scenePlayController.stepMoveEnemyManager;
        canLoopMainBg = true;
        factorScaleBG = 23f;
        // Only y is set, so a placed background sits 23 units up at x = 0, z = 0.
        v3_PosStartExtraBg = new Vector3(0, factorScaleBG, 0);
        stageBg = StateBg.LOOP;
        // Only the main background is set up here; the extra one is set up each time FEVER2
        // starts.
        scrollBackgroundMain.Init(scenePlayController);
        InitListener();
    }

    public void InitListener()
    {
        scenePlayController.playerInput.OnFirstTimeSwipe += () =>
        {
            canStart = true;
            distance = 0;
        };
        scenePlayController.evenGamePlayManager.OnStartBonusLevel += StartBonusLevel;
        scenePlayController.evenGamePlayManager.OnEndBonusLevel += EndBonusLevel;
    }

    public void UpdateFrame()
    {
        if (stageBg == StateBg.LOOP)
            LoopBg();
        else if (stageBg == StateBg.MOVE)
            MoveBg();
    }

    public void LoopBg()
    {
        scrollBackgroundMain.UpdateFrame();

        if (canUpdateExtraBg && scrollBackgroundExtra != null)
            scrollBackgroundExtra.UpdateFrame();


        if (canUpdateDistance)
        {
            // Distance grows only in LOOP; MOVE frames add nothing.
            distance += stepSpeedManager.stepRoadSpeed;
            if (canStart)
            {
                // Until the first swipe, distance still grows but neither speed nor events see it.
                scenePlayController.gameSpeedManager.ChangeSpeed(distance);
                scenePlayController.evenGamePlayManager.OnDistanceChange(distance);
            }
        }
    }

    public void MoveBg()
    {
        // Example: with a step of 0.5 and 22.6 already covered, 23.1 would pass 23, so the else
        // branch ends the slide and no movement happens that frame.
        if (tempDistanceMove + stepSpeedManager.stepRoadSpeed <= factorScaleBG)
        {
            tempDistanceMove += stepSpeedManager.stepRoadSpeed;
        }
        else
        {
            tempDistanceMove = 0;
            stageBg = StateBg.LOOP;
            EndMoveBackground();
            return;
        }

        // Only y changes and z is forced to 0, so both backgrounds drop by one road step per
        // frame.
        v3_TempPosMoveMainBg = scrollBackgroundMain.mTransf.localPosition;
        v3_TempPosMoveMainBg.y -= stepSpeedManager.stepRoadSpeed;
        v3_TempPosMoveMainBg.z = 0;
        scrollBackgroundMain.mTransf.localPosition = v3_TempPosMoveMainBg;

        if (scrollBackgroundExtra != null)
        {
            v3_TempPosMoveAdvanceBg = scrollBackgroundExtra.mTransf.localPosition;
            v3_TempPosMoveAdvanceBg.y -= stepSpeedManager.stepRoadSpeed;
            v3_TempPosMoveAdvanceBg.z = 0;
            scrollBackgroundExtra.mTransf.localPosition = v3_TempPosMoveAdvanceBg;
        }

    }

    public virtual void StartBonusLevel(IdBonusLevel idBonusLevel)
    {
       if(idBonusLevel == IdBonusLevel.FEVER2)
        {
            if (scrollBackgroundExtra != null)
            {
                // The extra background is set active and initialised before its world position is
                // set to 23 units up, so the slide brings it down into view.
                scrollBackgroundExtra.gameObject.SetActive(true);
                scrollBackgroundExtra.Init(scenePlayController);
                scrollBackgroundExtra.mTransf.position = v3_PosStartExtraBg;
                canUpdateExtraBg = true;
            }

            // Keeps EndMoveBackground from hiding the extra background at the end of this slide.
            startBonusLevel = true;
            stageBg = StateBg.MOVE;
        }
    }

    public virtual void EndBonusLevel(IdBonusLevel idBonusLevel)
    {
        if(idBonusLevel == IdBonusLevel.FEVER2)
        {
            // A coroutine is used so the reposition happens one frame later, after the yield.
            StartCoroutine(I_EndBonusLevel());
        }
    }

    IEnumerator I_EndBonusLevel()
    {
        yield return null;
        // The main background is placed above the view again, so the next MOVE slides it back in
        // while the extra one moves down and out.
        scrollBackgroundMain.mTransf.position = v3_PosStartExtraBg;
     
        startBonusLevel = false;
        stageBg = StateBg.MOVE;

    }

    public void EndMoveBackground()
    {
        // Only after the closing slide is the extra background stopped and hidden; after the
        // opening slide it stays visible.
        if (!startBonusLevel)
        {
            canUpdateExtraBg = false;
            if (scrollBackgroundExtra != null)
                scrollBackgroundExtra.gameObject.SetActive(false);
        }
      
    }

    public float GetDistance()
    {
        return distance;
    }

    public void DelayUpdateDistance(bool value)
    {
        // Passing true freezes distance; passing false resumes it.
        canUpdateDistance = !value;
    }
}
