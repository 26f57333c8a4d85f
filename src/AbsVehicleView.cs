/*
 * Animates the vehicle's scale and its sprite sort order over time using coroutines. Init must run
 * first to cache the transform and the SortLayer component added by the controller. Sort order
 * moves in steps of 10 through SortLayer; the layer name is switched before the order is raised
 * and after it is lowered.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AbsVehicleView : MonoBehaviour
{
    private AbsVehicleController vehicleController;
    private Transform mTrans;
    private SortLayer sortLayer;

    public void Init(AbsVehicleController vehicleController)
    {
        this.vehicleController = vehicleController;
        mTrans = transform;
        sortLayer = gameObject.GetComponent<SortLayer>();
    }

    public virtual void ZoomVehicle(Vector3 zoomTo, float duration)
    {
        StartCoroutine(I_ZoomVehicle(zoomTo, duration));
    }

    public virtual IEnumerator I_ZoomVehicle(Vector3 zoomTo, float duration)
    {
        Vector3 scaleStart = mTrans.localScale;
        // Treated as zoom-in when the target x is not larger than the current x. Growing waits 0.7
        // s before starting. Both branches interpolate linearly over duration, and the final
        // assignment lands exactly on zoomTo.
        bool isZoomIn = (mTrans.localScale.x < zoomTo.x) ? false : true;
        if (!isZoomIn)
        {
            yield return Yielders.Get(0.7f);
        }
        float timeStart = Time.time;
        while (Time.time - timeStart < duration)
        {
            if (isZoomIn)
                mTrans.localScale = scaleStart - (Time.time - timeStart) / duration * (scaleStart - zoomTo);
            else
                mTrans.localScale = scaleStart + (Time.time - timeStart) / duration * (zoomTo - scaleStart);
            yield return null;
        }
        mTrans.localScale = zoomTo;
    }

    public virtual void IncreaseOrderLayer(string layer, float duration)
    {
        StartCoroutine(I_IncreaseOrderLayer(layer, duration));
    }

    public virtual IEnumerator I_IncreaseOrderLayer(string layer, float duration)
    {
        sortLayer.ChangeNameLayer(layer);
        int stepOrder = 10;
        int orderMax = 100;
        // Example: a duration of 1 gives 10*1/100 = 0.1 s per step, so ten steps of +10 raise the
        // order by 100 over about 1 s.
        float timeDelayChangeOrder = stepOrder * duration / orderMax;
        for (int i = 0; i < orderMax; i += stepOrder)
        {
            sortLayer.IncreaseOrderLayer(stepOrder);
            yield return Yielders.Get(timeDelayChangeOrder);
        }
        yield return Yielders.Get(duration);
    }

    public virtual void DecreaseOrderLayer(string layer, float duration)
    {
        StartCoroutine(I_DecreaseOrderLayer(layer, duration));
    }

    public virtual IEnumerator I_DecreaseOrderLayer(string layer, float duration)
    {
        int stepOrder = 10;
        int orderMax = 100;
        float timeDelayChangeOrder = stepOrder * duration / orderMax;
        // Mirrors the increase with ten steps of -10. The layer name changes only after the order
        // has been lowered.
        for (int i = orderMax; i > 0; i -= stepOrder)
        {
            sortLayer.DecreaseOrderLayer(stepOrder);
            yield return Yielders.Get(timeDelayChangeOrder);
        }
        sortLayer.ChangeNameLayer(layer);
    }
}
