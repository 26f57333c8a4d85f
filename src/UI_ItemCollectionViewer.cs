/*
 * Mission collection view: sets the progress text, the item icon and the completion tick.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_ItemCollectionViewer : MonoBehaviour {
    [SerializeField] Text txtItemCollect;
    [SerializeField] Image iItemCollect;
    [SerializeField] Image tickItemCompleted;

    UI_ItemCollectionController itemCollectionController;

    public void InitConstant(UI_ItemCollectionController itemCollectionController) {
        this.itemCollectionController = itemCollectionController;
    }

    public void SetTextItemCollect(string progressText) {
        txtItemCollect.text = progressText;
    }

    public void SetIcon(Sprite icon) {
        iItemCollect.sprite = icon;
        // SetNativeSize first sizes the image to the sprite's pixel dimensions, and the 0.6 scale
        // then shrinks that, so every icon ends at 60 percent of its native size.
        iItemCollect.SetNativeSize();
        iItemCollect.transform.localScale = Vector3.one * 0.6f;
    }

    public void StateComplete(bool state) {
        tickItemCompleted.enabled = state;
    }
}
