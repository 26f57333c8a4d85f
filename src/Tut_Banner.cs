/*
 * Tutorial banner. Opening it advances the tutorial step, grants the tutorial exp, saves stage
 * TUT_2 and plays a sound. Its close button plays the hide animation and locks itself, and
 * DestroyGameObject then resumes the tutorial through ShowTuts and hides the banner.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class Tut_Banner : AbsExtraScreenController
{
	public override void InitConstant()
	{
		this.btnClose.onClick.AddListener(this.OnClickButton);
		this.btnClose.interactable = true;
		MainMenuTutorialManager.TutorialProcess++;
		DataController.instance.UserProfile.UpdateExp(DataConfig.AMOUNT_EXP_PLUS_TUTORIAL);
		MainMenuTutorialManager.TutProcess = TUTORIAL_PROCESS.TUT_2;
		AudioAssistant.Shot("BannerSound");
	}

	private void OnClickButton()
	{
		this.anim.Play("Banner_Hide");
		this.btnClose.interactable = false;
	}

	public void DestroyGameObject()
	{
		UnityEngine.Object.FindObjectOfType<MainMenuTutorialManager>().ShowTuts();
		base.gameObject.SetActive(false);
	}

	[SerializeField]
	private Button btnClose;

	[SerializeField]
	private Animation anim;
}
