/*
 * Shows the mission tutorial's NPC and chat box. It types each line over one second and keeps the
 * next button disabled during that time. Taps on next go back to TutMissionController.SetNextTalk.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class TutMissionView : MonoBehaviour
{
    [SerializeField]
    private GameObject[] objChatAndNPC;
    [SerializeField]
    private Text[] txtChatBoxs;
    private Text txtContent;
    private TutMissionController controller;
    [SerializeField]
    private Button btnNextTalk;
    [SerializeField]
    private GameObject objMissionTittle;

    public void InitConstant(TutMissionController controller)
    {
        this.controller = controller;
        btnNextTalk.onClick.AddListener(ShowTalk);
    }
    /// <summary>
    /// Only the NPC at indexShow stays active, and its chat text becomes the target for SetTalk.
    /// </summary>
    public void SetIndexNPCShow(int indexShow)
    {
        objMissionTittle.SetActive(true);
        for (int i = 0; i < objChatAndNPC.Length; i++)
        {
            objChatAndNPC[i].SetActive(i == indexShow);
        }
        txtContent = txtChatBoxs[indexShow];
    }

    public void DisableTittle()
    {
        objMissionTittle.SetActive(false);
    }
    /// <summary>
    /// DOText types the line over 1 second. The Invoke delay matches it, so the player cannot skip
    /// a line while it is still typing.
    /// </summary>
    public void SetTalk(string content)
    {
        txtContent.text = string.Empty;
        txtContent.DOText(content, 1);
        btnNextTalk.interactable = false;
        Invoke("EnableButtonNextTalk", 1f);
    }

    private void EnableButtonNextTalk()
    {
        btnNextTalk.interactable = true;
    }

    public void OffNPC()
    {
        for (int i = 0; i < objChatAndNPC.Length; i++)
        {
            objChatAndNPC[i].SetActive(false);
        }
    }
    private void ShowTalk()
    {
        controller.SetNextTalk();
    }
}
