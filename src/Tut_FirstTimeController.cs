/*
 * First tutorial dialogue. Each click types the next line over one second and locks the next
 * button for that second. On the last line it lifts the lobby start button into its own sorting
 * layer, disables the main scroll and advances the tutorial step.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Tut_FirstTimeController : AbsTutorial
{
	public override void InitConstant()
	{
		base.InitConstant();
		this.btnNextTalk.onClick.AddListener(this.ShowTalk);
		LobbyScreenView lobbyScreenView = UnityEngine.Object.FindObjectOfType<LobbyScreenView>();
		if (lobbyScreenView != null)
		{
			lobbyScreenView.SetDisableCar();
		}
		CoroutineUtil.After(this, 0.5f, delegate
		{
			AudioAssistant.Shot("Sound_NPC_06");
		});
	}

	protected override void ShowTalk()
	{
		// Past the last line a click does nothing, so extra clicks cannot overrun listTalk.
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
		this.btnNextTalk.interactable = true;
	}

	protected override void OnTalkToIndex(int index)
	{
		base.OnTalkToIndex(index);
		// The start button must already carry a Canvas, because GetComponent is used rather than
		// AddComponent. Adding a GraphicRaycaster and overriding its sorting to order 7 lets it
		// draw and receive clicks on its own layer.
		if (index == this.listTalk.Length - 1)
		{
			UISceneMenuController.instance.SetStateMainScrollRect(false);
			Button startButton = UnityEngine.Object.FindObjectOfType<LobbyScreenView>().GetStartButton();
            startButton.gameObject.AddComponent<GraphicRaycaster>();
			Canvas startButtonCanvas = startButton.GetComponent<Canvas>();
			startButtonCanvas.overrideSorting = true;
			startButtonCanvas.sortingLayerName = "UI";
			startButtonCanvas.sortingOrder = 7;
			MainMenuTutorialManager.TutorialProcess++;
		}
	}

	[SerializeField]
	private Text txtTalkContent;

	[SerializeField]
	private Button btnNextTalk;
}
