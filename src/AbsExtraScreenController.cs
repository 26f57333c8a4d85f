/*
 * Extends the base screen controller. Its Canvas, when present, draws at sorting order 5, and each
 * disable reports the close globally before calling the OnScreenDisable hook.
 */
using UnityEngine;

public class AbsExtraScreenController : AbsController {
    private Canvas thisCanvas;
    public override void InitConstant() {
        base.InitConstant();
        thisCanvas = GetComponent<Canvas>();
        if(thisCanvas != null) {
            thisCanvas.sortingOrder = 5; 
        }
    }

    private void OnDisable() {
        EventGlobalManager.Instance.OnExtraScreenClose();
        OnScreenDisable();
    }

    public virtual void OnScreenDisable() {

    }


}
