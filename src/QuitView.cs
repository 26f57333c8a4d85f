/*
 * Shows the quit dialog's message and button labels, and closes the application when the leave
 * button is clicked. InitConstant must run once to wire that button; InitState sets the three
 * texts.
 */
using UnityEngine;
using UnityEngine.UI;

public class QuitView : MonoBehaviour {
    [SerializeField]
    private Text txtStay;
    [SerializeField]
    private Text txtleave;
    [SerializeField]
    private Text txtContent;
    [SerializeField]
    private Button btnLeave;

    public void InitConstant()
    {
        btnLeave.onClick.AddListener(QuitGame);
    }

    public void InitState(string strContent, string strStay, string strLeave)
    {
        txtContent.text = strContent;
        txtleave.text = strLeave;
        txtStay.text = strStay;
    }

    private void QuitGame()
    {
        Application.Quit();
    }
}
