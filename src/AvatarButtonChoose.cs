/*
 * Each avatar button in the chooser grid shows one sprite, reports its fixed index to the
 * controller when clicked, and swaps its border sprite to show whether it is the chosen one. The
 * view creates each button and calls InitConstant on it before using the other methods.
 */
using UnityEngine;
using UnityEngine.UI;

public class AvatarButtonChoose : MonoBehaviour
{
	[SerializeField]
	private Image imgAvatar;
	[SerializeField]
	private Image imgBounder;

	[SerializeField]
	private Button btnClicker;

	public RectTransform recTransf;

	private AvatarChooseController controller;

	[SerializeField]
	private Sprite sprOnChoosed;

	[SerializeField]
	private Sprite sprOnUnChoosed;

	[SerializeField]
	private CanvasGroup canvasGroup;

	private int index;
	
	public void InitConstant(int index, Sprite sprAvatar, AvatarChooseController controller)
	{
		this.index = index;
		imgAvatar.sprite = sprAvatar;
		this.controller = controller;
		btnClicker.onClick.AddListener(OnChooseIndex);
	}

	public void SetStateUnlocked(bool isUnlocked)
	{
		// A locked button becomes fully transparent and non-interactable, so it neither shows nor
		// takes clicks, yet its object stays active and keeps its slot in the grid.
		canvasGroup.alpha = isUnlocked ? 1 : 0;
		canvasGroup.interactable = isUnlocked ? true : false;
	}

	void OnChooseIndex()
	{
		AudioAssistant.Shot("UI_setting_profile");
		controller.SetAvatarIndex(index);
	}

	public void SetChooseState(bool isBeChoose)
	{
		imgBounder.sprite = isBeChoose ? sprOnChoosed : sprOnUnChoosed;
	}
}
