/*
 * Shows one unlocked vehicle per step from the static queueIDFeverOpen, which callers fill with
 * vehicle IDs before the screen opens. Each InitState dequeues the next ID, maps it through
 * DataConfig.HASH_ID_VEHICLE to a list index, and hands the name and index to the view. Next shows
 * the following ID, or closes the screen when the queue is empty.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(UnlockNewCarView))]
public class UnlockNewCarController : AbsExtraScreenController
{
    private UnlockNewCarView unlockCarView;

    public static Queue<int> queueIDFeverOpen = new Queue<int>();

    public override void InitConstant()
    {
        base.InitConstant();
        unlockCarView = GetComponent<UnlockNewCarView>();
        unlockCarView.InitConstant(this);
        InitState();
    }
    public override void InitState()
    {
        base.InitState();
        AudioAssistant.Shot("unlock_new_car");
        // Queue.Dequeue throws InvalidOperationException on an empty queue, so the screen must not
        // open with no IDs queued.
        int idCar = queueIDFeverOpen.Dequeue();
        int indexCar = DataConfig.HASH_ID_VEHICLE[idCar];
        string nameCar = dataController.dataInput.listDataVehicle[indexCar].nameItem;
        unlockCarView.InitState(nameCar,indexCar);
    }

    public void OnClickNext()
    {
        if (queueIDFeverOpen.Count == 0)
        {
            unlockCarView.CloseObject();
            return;
        }
        InitState();
    }
}
