/*
 * The on/off look of a tab toggle: the image shows sprOn while the toggle is on and sprOff while
 * it is off.
 */
using UnityEngine;
using UnityEngine.UI;

public class ToggleSwitchImage : MonoBehaviour
{
    [SerializeField] private Image imgSwitch;
    [SerializeField] private Sprite sprOn;
    [SerializeField] private Sprite sprOff;

    public void SetStateToggle(bool isOn)
    {
        imgSwitch.sprite = isOn ? sprOn : sprOff;
    }
}
