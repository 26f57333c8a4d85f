using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Tut_SecondController : AbsTutorial
{
	public override void InitConstant()
	{
		base.InitConstant();
		this.btnNextTalk.onClick.AddListener(this.ShowTalk);
		this.canvasGroup.alpha = 1f;
	}

	protected override void ShowTalk()
	{
		if (this.indexTalk < this.listTalk.Length)
		{
			bool isFairyTalking = this.indexTalk == 0;
            if (indexTalk == 1)
                AudioAssistant.Shot("Sound_NPC_03");
            this.objNpcFairy.SetActive(isFairyTalking);
            this.objNpcOldMan.SetActive(!isFairyTalking);
			this.txtTalkContent.text = string.Empty;
			this.txtTalkContent.DOText(this.listTalk[this.indexTalk], 1f);
			this.btnNextTalk.interactable = false;
			base.Invoke("ActiveButton", 1f);
			base.ShowTalk();
		}
	}

	private void ActiveButton()
	{
		this.btnNextTalk.interactable = true;
	}

	protected override void OnTalkToIndex(int index)
	{
		base.OnTalkToIndex(index);
		if (index == this.listTalk.Length - 1)
		{
            // RemoveAllListeners clears every garage handler, so ReregisterGarageEvent is needed
            // to restore the lobby's own handler alongside OnClosePanel.
            this.btnGarage = UnityEngine.Object.FindObjectOfType<LobbyScreenView>().GetGarageButton();
            this.btnGarage.onClick.RemoveAllListeners();
            this.btnGarage.onClick.AddListener(this.OnClosePanel);
            UnityEngine.Object.FindObjectOfType<LobbyScreenView>().ReregisterGarageEvent();

            UISceneMenuController.instance.SetStateMainScrollRect(false);
            this.rayCasterButton = this.btnGarage.gameObject.AddComponent<GraphicRaycaster>();
            this.canvasButton = this.btnGarage.gameObject.GetComponent<Canvas>();
            this.canvasButton.overrideSorting = true;
            this.canvasButton.sortingLayerName = "UI";
            this.canvasButton.sortingOrder = 7;
			MainMenuTutorialManager.TutorialProcess++;
			// Alpha 0 hides the dialogue while the panel stays active, keeping OnClosePanel alive
			// for the click.
			this.canvasGroup.alpha = 0f;
			this.objFx.SetActive(true);
			this.objFx.transform.position = this.btnGarage.transform.position;
		}
	}

	private void OnClosePanel()
	{
		this.objFx.SetActive(false);
		// Destroys the added raycaster and the button's Canvas, which was fetched rather than
		// added, so the button loses its raised sorting.
		UnityEngine.Object.Destroy(this.rayCasterButton);
		UnityEngine.Object.Destroy(this.canvasButton);
        UISceneMenuController.instance.SetInteractiveUpperCanvas(false);
		UnityEngine.Object.FindObjectOfType<MainMenuTutorialManager>().ShowTuts();
        // The listener is removed after ShowTuts, so the garage button does not rerun this close
        // on later clicks.
        this.btnGarage.onClick.RemoveListener(this.OnClosePanel);
		base.gameObject.SetActive(false);
	}

	[SerializeField]
	private Text txtTalkContent;

	[SerializeField]
	private Button btnNextTalk;

	[SerializeField]
	private CanvasGroup canvasGroup;

	[SerializeField]
	private GameObject objFx;

	[SerializeField]
	private GameObject objNpcFairy;

	[SerializeField]
	private GameObject objNpcOldMan;

	private Button btnGarage;

	private Canvas canvasButton;

	private GraphicRaycaster rayCasterButton;
}
