/*
 * Drives the main-menu tutorial from PlayerPrefs. TutProcess holds a coarse saved stage and
 * TutorialProcess a numeric step that the tutorial screens advance. InitConstant maps the saved
 * stage onto a step and calls ShowTuts, which opens the screen or starts the delayed setup for the
 * current step. Screens call ShowTuts again after advancing the step, and step 7 ends the tutorial
 * by clearing IsFirstTimeTutorial.
 */
using System;
using UnityEngine;

public class MainMenuTutorialManager : MonoBehaviour
{
	public static bool IsFirstTimeTutorial
	{
		get
		{
			// The default of 1 makes a device with no saved key count as a first run.
			return PlayerPrefs.GetInt("KEY_FIRST_TIME_TUTORIAL", 1) == 1;
		}
		set
		{
			PlayerPrefs.SetInt("KEY_FIRST_TIME_TUTORIAL", value ? 1 : 0);
		}
	}

	public static TUTORIAL_PROCESS TutProcess
	{
		get
		{
			return (TUTORIAL_PROCESS)PlayerPrefs.GetInt("KEY_TUTO_PROCESS", 0);
		}
		set
		{
			PlayerPrefs.SetInt("KEY_TUTO_PROCESS", (int)value);
		}
	}

	public static int TutorialProcess
	{
		get
		{
			return PlayerPrefs.GetInt("KEY_TUTO_PROGRESS", 0);
		}
		set
		{
			PlayerPrefs.SetInt("KEY_TUTO_PROGRESS", value);
		}
	}

	public void InitConstant()
	{
		// Resuming at TUT_2 restarts from step 2 and TUT_2_1 from step 4. Any other stage keeps
		// the saved step.
		switch (TutProcess)
		{
		case TUTORIAL_PROCESS.TUT_2:
			TutorialProcess = 2;
			break;
		case TUTORIAL_PROCESS.TUT_2_1:
			TutorialProcess = 4;
			break;
		}
		UISceneMenuController.DELAY_TIME_SHOW_LEVEL_UP = 0f;
		ShowTuts();
	}

	private void OnExtraScreenClose(bool isAllClose)
	{
		// Reacts only once every extra screen has closed.
		if (!isAllClose)
		{
			return;
		}
		ShowTuts();
	}

	public void ShowTuts()
	{
		// Invoke looks methods up by name, so renaming ShowTutSecond, SetUpTutInGarage or
		// EnableTutMap silently breaks the delayed steps. Steps outside 0 to 7 do nothing.
		switch (TutorialProcess)
		{
		case 0:
			EventMainMenuManager.instance.OnClickOpenExtraPanel(10, false);
			break;
		case 1:
			EventMainMenuManager.instance.OnClickOpenExtraPanel(9, false);
			break;
		case 2:
			// While a level-up request is pending, the second tutorial is pushed back by 0.2
			// seconds.
			if (UISceneMenuController.instance.IsRequestingLevelUp)
			{
				base.Invoke("ShowTutSecond", 0.2f);
			}
			else
			{
				ShowTutSecond();
			}
			break;
		case 3:
			base.Invoke("SetUpTutInGarage", 0.5f);
			break;
		case 4:
			EventMainMenuManager.instance.OnClickOpenExtraPanel(13, false);
			break;
		case 5:
			base.Invoke("EnableTutMap", 0.01f);
			break;
		case 6:
			EventMainMenuManager.instance.OnClickOpenExtraPanel(14, false);
			break;
		case 7:
			MainMenuTutorialManager.IsFirstTimeTutorial = false;
			break;
		}
	}

	private void EnableTutMap()
	{
		UnityEngine.Object.FindObjectOfType<MapViewer>().OpenTut();
	}

	private void ShowTutSecond()
	{
		EventMainMenuManager.instance.OnClickOpenExtraPanel(12, false);
	}

	private void SetUpTutInGarage()
	{
		UnityEngine.Object.FindObjectOfType<GarageView>().ShowTutorial();
	}
}
