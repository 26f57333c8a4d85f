/*
 * Runs the cloud layer of a bonus stage. Init starts every ScrollItem between the start and end
 * markers and moves their z from the manager's depth to 0 over dataFever.timeChangeState. When the
 * bonus level ends, the clouds move back over the same time and the object then deactivates.
 * UpdateFrame scrolls all items on each call, and the zoom coroutines only set each item's target
 * z, which Move then applies.
 */
using System.Collections;
using UnityEngine;

public class CloudManager : AbsBonus
{
    public float howFarToGo;
    [SerializeField]
    Transform tranPosStart, tranPosEnd;

    [SerializeField]
    ScrollItem[] scrollCloud = null;
    private float zStart;
    private float tempZ;
    

	public override void Init (Vector3 posStart)
	{
        base.Init(posStart);
        gameObject.SetActive(true);
        // Remembered so the exit zoom can return the clouds to this depth.
        zStart = mTrans.position.z;

        for (int i = 0; i < scrollCloud.Length; i++)
        {
            scrollCloud[i].Init(tranPosStart.position,tranPosEnd.position, howFarToGo);
        }

        // With zStart 10, the items' z offset goes from 10 to 0 on entry and back from 0 to 10 on
        // exit.
        ZoomIn(transform.position.z, 0f, DataController.instance.dataFever.timeChangeState);
   
        // The exit runs on the level-end event rather than on a timer.
        scenePlayController.evenGamePlayManager.OnEndBonusLevel += ((IdBonusLevel idBonus) => 
        {
            ZoomOut(0f, zStart, DataController.instance.dataFever.timeChangeState);
            CoroutineUtil.After(this, DataController.instance.dataFever.timeChangeState, () => { gameObject.SetActive(false); });
        }); 
    }


    public override void UpdateFrame()
    {
        ScrollClound();
    }

    private void ScrollClound()
    {
        for (int i = 0; i < scrollCloud.Length; i++)
        {
            scrollCloud[i].Move();
        }
    }

    public void ZoomIn(float zFrom, float zTo, float duration)
    {
        StartCoroutine(I_ZoomIn(zFrom, zTo, duration));
    }

    public void ZoomOut(float zFrom, float zTo, float duration)
    {
        StartCoroutine(I_ZoomOut(zFrom, zTo, duration));
    }


    public virtual IEnumerator I_ZoomIn(float zFrom, float zTo, float duration)
    {
        float timeStart = Time.time;
        float distance = zTo - zFrom;
        while (Time.time - timeStart < duration)
        {
            // Linear: halfway through, tempZ is zFrom plus half the distance.
            tempZ = zFrom + (Time.time - timeStart) / duration * distance;

            for (int i = 0; i < scrollCloud.Length; i++)
            {
                scrollCloud[i].ZoomIn(tempZ);
            }
            yield return null;
        }
    }

    public virtual IEnumerator I_ZoomOut(float zFrom, float zTo, float duration)
    {
        float timeStart = Time.time;
        float distance = zTo - zFrom;
        while (Time.time - timeStart < duration)
        {
            // ScrollItem.ZoomOut also subtracts, which cancels this minus sign, so items move from
            // their start z toward start z + zTo.
            tempZ = zFrom - (Time.time - timeStart) / duration * distance;

            for (int i = 0; i < scrollCloud.Length; i++)
            {
                scrollCloud[i].ZoomOut(tempZ);
            }
            yield return null;
        }
    }
}
