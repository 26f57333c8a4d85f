/*
 * Starts the main-menu scene. It resets the time scale, records the scene name, hands the camera
 * to the global canvas, sets up the event relay before creating the menu UI, and applies level
 * unlocks. Each frame it updates the UI state and runs the UI's per-second work on a countdown.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class SceneMenuController : BaseScene
{
    #region variable reference in scene menu

    [SerializeField] private UISceneMenuController sceneUIControllerPrefab;
    private UISceneMenuController sceneUIControllerIns;
    [SerializeField] private EventMainMenuManager sceneEventManager;

    [SerializeField] private Camera cameraMain;

    #endregion

    

    private bool isInit;
    private float tempCounter;
	private float tempDeltaTime;
    

    private void Start()
    {
        Time.timeScale = 1;

        ResultCollection.Instance.currentScene = "00 MainMenu";
        
        DataController.instance.UpdateCameraCanvasGlobal(cameraMain);
        //setup manager for all comp
        sceneEventManager.Init();

        sceneUIControllerIns = Instantiate(sceneUIControllerPrefab);
        sceneUIControllerIns.Init(cameraMain);
        
        Analystics.LogSceneName("00 MainMenu");
		
		tempDeltaTime = Time.deltaTime;
        CheckUnlock();
    }

    protected override void Update()
    {
        base.Update();
        sceneUIControllerIns.UpdateState();
        UpdateEachSecond();
    }
    
    
    private void UpdateEachSecond()
    {
        tempCounter -= Time.deltaTime;

        // tempCounter starts at 0, so the first Update ticks at once.
        if (tempCounter > 0) return;
        
        tempCounter = 1;
        sceneUIControllerIns.UpdateEachSecond();
    }
    
    protected override void OnBaseBack()
    {
        base.OnBaseBack();
        // While a level-up request is open, the back button does nothing; otherwise it opens extra
        // panel 8.
        if (UISceneMenuController.instance.IsRequestingLevelUp) return;
        sceneEventManager.OnClickOpenExtraPanel(8);
    }

    private void CheckUnlock()
    {
        DataController dataController = DataController.instance;
        // Each unlock is guarded by its own check, so it runs once; a level 25 player gets pickup
        // 102 and the mission, but not 106.
        if (!dataController.UserProfile.IsThisPickUpUnlocked((int)IdPickUp.FEVER_1) && dataController.UserProfile.dataPlayer.level >= DataConfig.LEVEL_START_FEVER_ONE)
        {
            dataController.UserProfile.UnlockPickUp((int)IdPickUp.FEVER_1);
        }
        if (!dataController.UserProfile.IsThisPickUpUnlocked((int)IdPickUp.FEVER_2) && dataController.UserProfile.dataPlayer.level >= DataConfig.LEVEL_START_FEVER_TWO)
        {
            dataController.UserProfile.UnlockPickUp((int)IdPickUp.FEVER_2);
        }
        if (!dataController.UserProfile.dataPlayer.isActiveMission && dataController.UserProfile.dataPlayer.level >= DataConfig.LEVEL_START_MISSION)
        {
            dataController.UserProfile.UpdateActiveMission();
        }
    }
}
