/*
 * Tints a background image with the pressed color on pointer down and back to the normal color on
 * pointer up, both colors set in the inspector.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonTouchHandler : MonoBehaviour {
    [SerializeField]
    private Image iBg;
    [SerializeField]
    private Color colorPress, colorNormal;

    public bool interactable;
    public void OnPointerDown() {
        iBg.color = colorPress;
    }
    public void OnPointerUp() {
        iBg.color = colorNormal;
    }
}
