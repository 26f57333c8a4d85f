/*
 * Presents unlocked fever pick-ups one at a time from a static queue of pick-up ids filled
 * elsewhere. Each InitState dequeues one id, picks its sprite and looks up its name through
 * HASH_ID_PICK_UP. OnClickNext shows the next queued id, or closes the panel when the queue is
 * empty.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UnlockFeverController : AbsExtraScreenController
{
    /// <summary>
    /// Static, so entries persist across panel instances until they are dequeued.
    /// </summary>
    public static Queue<int> queueIDFeverOpen = new Queue<int>();

    UnlockFeverView unlockFeverView;

    public override void InitConstant()
    {
        base.InitConstant();
        unlockFeverView = GetComponent<UnlockFeverView>();
        unlockFeverView.InitConstant(this);
        InitState();
    }

    public override void InitState()
    {
        base.InitState();
        // With an empty queue the view keeps whatever it showed before.
        if (queueIDFeverOpen.Count == 0)
            return;

        int id = queueIDFeverOpen.Dequeue();
        IdPickUp item = (IdPickUp)id;
        Sprite sFever = null;
        // Ids other than the two fever cases leave the sprite null.
        switch (item)
        {
            case IdPickUp.FEVER_1:
                sFever = dataController.dataResource.sprFeverUnlock;
                break;
            case IdPickUp.FEVER_2:
                sFever = dataController.dataResource.sprFever2Unlock;
                break;
        }
        unlockFeverView.SetFeverImage(sFever);

        int hashID = DataConfig.HASH_ID_PICK_UP[id];
        ShopDataPickUp data = dataController.dataInput.listDataPickUp[hashID];
        string feverName = data.nameItem;
        unlockFeverView.SetTittle(feverName);
    }

    public void OnClickNext()
    {
        if (queueIDFeverOpen.Count == 0)
            unlockFeverView.CloseObject();
        else
        {
            InitState();
        }
    }
}
