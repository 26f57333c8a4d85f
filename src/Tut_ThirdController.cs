using System;
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Tut_ThirdController : AbsTutorial
{
	public override void InitConstant()
	{
		base.InitConstant();
		this.btnNextTalk.onClick.AddListener(this.ShowTalk);
		CoroutineUtil.After(this, 0.5f, delegate
		{
			AudioAssistant.Shot("Sound_NPC_05");
		});
	}

	protected override void ShowTalk()
	{
		if (this.indexTalk < this.listTalk.Length)
		{
			this.txtTalkContent.text = string.Empty;
			this.txtTalkContent.DOText(this.listTalk[this.indexTalk], 1f);
			this.btnNextTalk.interactable = false;
			base.Invoke("ActiveButton", 1f);
			base.ShowTalk();
		}
	}

	private void ActiveButton()
	{
		if (this.indexTalk != 1)
		{
			return;
		}
		this.btnNextTalk.interactable = true;
	}

	protected override void OnTalkToIndex(int index)
	{
		base.OnTalkToIndex(index);
		if (index == 1)
		{
			this.btnGoToCrew = UnityEngine.Object.FindObjectOfType<TabViewController>().GetButtonCrew();
            this.rayCasterButton = this.btnGoToCrew.gameObject.AddComponent<GraphicRaycaster>();
            this.canvasButton = this.btnGoToCrew.gameObject.GetComponent<Canvas>();
            this.canvasButton.overrideSorting = true;
            this.canvasButton.sortingLayerName = "UI";
            this.canvasButton.sortingOrder = 7;
			this.canvasGroup.alpha = 0f;
			this.btnGoToCrew.onClick.AddListener(this.OnClickNext);
			this.objFX.SetActive(true);
			this.objFX.transform.position = this.btnGoToCrew.transform.position;
			this.btnNextTalk.interactable = false;
		}
		else if (index == 2)
		{
			this.objFX.SetActive(false);
			UISceneMenuController.instance.SetStateMainScrollRect(false);
			// btnGoToCrew is reused here to hold the chest's open button. The box gets the
			// raycaster, while the click is taken from the button.
			this.objBoxAndOpen = UnityEngine.Object.FindObjectOfType<CrewView>().GetBoxAndOpen();
			this.btnGoToCrew = UnityEngine.Object.FindObjectOfType<CrewView>().GetButtonOpen();
			this.rayCasterButton = this.objBoxAndOpen.AddComponent<GraphicRaycaster>();
			this.canvasButton = this.objBoxAndOpen.GetComponent<Canvas>();
			this.canvasButton.overrideSorting = true;
			this.canvasButton.sortingLayerName = "UI";
			this.canvasButton.sortingOrder = 7;
			this.btnGoToCrew.onClick.AddListener(this.OnClickOpenBox);
			// A balance short of the chest cost is passed that cost through UpdateGoldCash before
			// the player is asked to open the chest.
			if (DataController.instance.UserProfile.dataPlayer.goldCash < DataConfig.AMOUNT_GEAR_TO_OPEN_CHEST)
			{
				DataController.instance.UserProfile.UpdateGoldCash(DataConfig.AMOUNT_GEAR_TO_OPEN_CHEST);
			}
		}
	}

	private void OnClickOpenBox()
	{
		UnityEngine.Object.Destroy(this.rayCasterButton);
		UnityEngine.Object.Destroy(this.canvasButton);
		this.btnGoToCrew.onClick.RemoveListener(this.OnClickOpenBox);
		// The step is advanced before ShowTuts so that ShowTuts opens the following step.
		MainMenuTutorialManager.TutorialProcess++;
		UnityEngine.Object.FindObjectOfType<MainMenuTutorialManager>().ShowTuts();
		UISceneMenuController.instance.SetStateMainScrollRect(true);
		this.dataController.inAppController.InitConstant();
		base.gameObject.SetActive(false);
	}

	private void OnClickNext()
	{
		this.btnGoToCrew.onClick.RemoveListener(this.OnClickNext);
		UnityEngine.Object.Destroy(this.rayCasterButton);
		UnityEngine.Object.Destroy(this.canvasButton);
		this.ShowTalk();
		base.StartCoroutine(this.I_DisableBG());
	}

	private IEnumerator I_DisableBG()
	{
		// Hides the background for 0.4 seconds, then restores its saved color.
		Color oldColor = this.imgBackground.color;
		this.imgBackground.color = Color.clear;
		yield return Yielders.Get(0.4f);
		this.imgBackground.color = oldColor;
		yield break;
	}

	[SerializeField]
	private Text txtTalkContent;

	[SerializeField]
	private Button btnNextTalk;

	[SerializeField]
	private CanvasGroup canvasGroup;

	private Button btnGoToCrew;

	private GameObject objBoxAndOpen;

	private Canvas canvasButton;

	private GraphicRaycaster rayCasterButton;

	[SerializeField]
	private Image imgBackground;

	[SerializeField]
	private GameObject objFX;
}
