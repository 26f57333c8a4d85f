/*
 * Runs the mission tutorial in the lobby. The NPC says the current mission's chat lines one at a
 * time, and after the last line the mission button is spotlighted until the player taps it. The
 * view's next button calls SetNextTalk, and the talk index and list come from AbsTutorial.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class TutMissionController : AbsTutorial
{
    private TutMissionView tutMissionView;
    private Canvas canvasButton;
    private GraphicRaycaster rayCasterButton;
    [SerializeField]
    private GameObject objFx;
    private Button missionBtn;
    /// <summary>
    /// listTalk and the NPC are set before base.InitConstant runs.
    /// </summary>
    public override void InitConstant()
    {
        UISceneMenuController.instance.GoToLobby();
        tutMissionView = GetComponent<TutMissionView>();
        tutMissionView.InitConstant(this);
        int currentMissionIndex = DataController.instance.UserProfile.dataPlayer.currentIndexMission;
        ShopDataMission missionData = DataController.instance.dataInput.listDataMissions[currentMissionIndex];
        listTalk = missionData.chatList;
        tutMissionView.SetIndexNPCShow((int)missionData.npcShow);
        base.InitConstant();
    }

    /// <summary>
    /// Reloads the chat for the current mission and restarts from the first line.
    /// </summary>
    public override void InitState()
    {
        base.InitState();
        UISceneMenuController.instance.GoToLobby();
        int currentMissionIndex = DataController.instance.UserProfile.dataPlayer.currentIndexMission;
        ShopDataMission missionData = DataController.instance.dataInput.listDataMissions[currentMissionIndex];
        listTalk = missionData.chatList;
        tutMissionView.SetIndexNPCShow((int)missionData.npcShow);
        indexTalk = 0;
        ShowTalk();
    }

    /// <summary>
    /// An index below the length shows that line. An index equal to the length sets up the
    /// spotlight once, and any higher index does neither. The base call runs in every case.
    /// </summary>
    protected override void ShowTalk()
    {
        if (indexTalk < listTalk.Length)
        {
            tutMissionView.SetTalk(listTalk[indexTalk]);
        }
        else if (indexTalk == listTalk.Length)
        {
            UISceneMenuController.instance.SetStateMainScrollRect(false);
            missionBtn = FindObjectOfType<LobbyScreenView>().GetMissionButton();
            // A GraphicRaycaster needs a Canvas, so adding one also provides the Canvas read next,
            // which lets the button take clicks on its own sorting layer.
            rayCasterButton = missionBtn.gameObject.AddComponent<GraphicRaycaster>();
            canvasButton = missionBtn.GetComponent<Canvas>();
            missionBtn.onClick.AddListener(OnClosePanel);
            // Sort order 7 on the "UI" layer lifts the button above the tutorial overlay.
            canvasButton.overrideSorting = true;
            canvasButton.sortingLayerName = "UI";
            canvasButton.sortingOrder = 7;
            tutMissionView.OffNPC();
            objFx.SetActive(true);
            objFx.transform.position = missionBtn.transform.position;
            tutMissionView.DisableTittle();
        }
        base.ShowTalk();
    }

    /// <summary>
    /// Undoes the spotlight: it removes the added components, restores lobby scrolling, hides the
    /// effect, drops this listener and closes the tutorial.
    /// </summary>
    private void OnClosePanel()
    {
        Destroy(rayCasterButton);
        Destroy(canvasButton);
        UISceneMenuController.instance.SetStateMainScrollRect(true);
        objFx.SetActive(false);
        missionBtn.onClick.RemoveListener(OnClosePanel);
        gameObject.SetActive(false);
    }

    public void SetNextTalk()
    {
        ShowTalk();
    }
}
