/*
 * Tutorial dialogue that sends the player to the map. On the last line the lobby map button is
 * rewired to OnClickMap. It gets its own raycaster and sorting order 7, an effect, and a scale
 * tween that loops forever. The dialogue fades to alpha 0 and the tutorial step advances.
 * OnClickMap calls ShowTuts, then undoes all of this and hides the panel.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Tut_SecondPartTwoController : AbsTutorial
{
	public override void InitConstant()
	{
		base.InitConstant();
		this.btnNextTalk.onClick.AddListener(this.ShowTalk);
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
		this.btnNextTalk.interactable = true;
	}

	protected override void OnTalkToIndex(int index)
	{
		base.OnTalkToIndex(index);
		if (index == this.listTalk.Length - 1)
		{
            this.mapButton = UnityEngine.Object.FindObjectOfType<LobbyScreenView>().GetMapButton();
            mapButton.onClick.RemoveAllListeners();
            mapButton.onClick.AddListener(OnClickMap);
            // RemoveAllListeners cleared the lobby's own map handler too, so ReregisterMapEvent is
            // needed to restore it next to OnClickMap.
            UnityEngine.Object.FindObjectOfType<LobbyScreenView>().ReregisterMapEvent();
            this.graphicRayCaster = mapButton.gameObject.AddComponent<GraphicRaycaster>();
			this.canvas = mapButton.GetComponent<Canvas>();
			this.canvas.overrideSorting = true;
			this.canvas.sortingLayerName = "UI";
			this.canvas.sortingOrder = 7;
			MainMenuTutorialManager.TutorialProcess++;
			this.onClickFx.SetActive(true);
			this.onClickFx.transform.position = mapButton.transform.position;
			this.canvasGroup.alpha = 0f;
			// With -1 loops and Yoyo, the button swings between its current scale and 1.2 every
			// 0.25 seconds until killed.
			this.mapButtonTween = mapButton.transform.DOScale(new Vector3(1.2f, 1.2f, 1.2f), 0.25f).SetLoops(-1, LoopType.Yoyo);
		}
	}

	private void OnClickMap()
	{
		// ShowTuts runs with the step already advanced on the last line, so it moves on to the
		// next step.
		UnityEngine.Object.FindObjectOfType<MainMenuTutorialManager>().ShowTuts();
		this.mapButton.onClick.RemoveListener(this.OnClickMap);
		// Killing the tween leaves the button at whatever scale it reached, so localScale is reset
		// to one.
		this.mapButtonTween.Kill(false);
		this.mapButton.transform.localScale = Vector3.one;
		UnityEngine.Object.Destroy(this.graphicRayCaster);
		UnityEngine.Object.Destroy(this.canvas);
		this.onClickFx.SetActive(false);
		base.gameObject.SetActive(false);
	}

	[SerializeField]
	private Text txtTalkContent;

	[SerializeField]
	private Button btnNextTalk;

	[SerializeField]
	private CanvasGroup canvasGroup;

	[SerializeField]
	private GameObject onClickFx;

	private Canvas canvas;

	private GraphicRaycaster graphicRayCaster;

	private Button mapButton;

	private Tween mapButtonTween;
}
