/*
 * Shows one unlocked fever's image at native size and its title, forwards the next button to the
 * controller passed to InitConstant, and closes through BackObj when the controller asks.
 */
using UnityEngine;
using UnityEngine.UI;

public class UnlockFeverView : MonoBehaviour
{
    [SerializeField] private Image imgBox = null;
    [SerializeField] private Text txtTittle = null;
    [SerializeField] private Button btnNext = null;
    [SerializeField] private BackObj backObj = null;

    private UnlockFeverController controller;

    public void InitConstant(UnlockFeverController controller)
    {
        this.controller = controller;
        btnNext.onClick.AddListener(OnClickButtonGoNext);
    }

    public void SetFeverImage(Sprite fever)
    {
        imgBox.sprite = fever;
        // Resizes the image so each sprite shows at its own pixel size.
        imgBox.SetNativeSize();
    }

    public void SetTittle(string boxName)
    {
        txtTittle.text = boxName;
    }

    private void OnClickButtonGoNext()
    {
        controller.OnClickNext();
    }

    public void CloseObject()
    {
        backObj.DoOff();
    }
}
