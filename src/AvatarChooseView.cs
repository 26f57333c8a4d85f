/*
 * Builds the avatar grid from row panels that alternate between long and short, sizing every
 * avatar button to a quarter of the parent width minus margins. Each button is placed in the first
 * free slot of the row it belongs to. The view forwards edits of the name field to the controller
 * and relays selection and lock state to the buttons. One frame after setup it switches off the
 * layout components, so the computed positions stay fixed.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class AvatarChooseView : MonoBehaviour
{
	private AvatarChooseController controller;

	[SerializeField]
	private InputField inputName;
	[SerializeField]
	private Text txtPlaceHolder;

	[SerializeField]
	private AvatarPanelAuto recAvatarTrans;

	[SerializeField]
	private RectTransform recParentPanelAvatars;

	[SerializeField]
	private BackObj backObj;

	[SerializeField]
	private Button btnBackBtn;

	[SerializeField]
	private AvatarButtonChoose avatarElement;

	[SerializeField]
	private VerticalLayoutGroup avatarPanelLayoutVerticle;

	[SerializeField]
	private VerticalLayoutGroup gridLayoutGroup;

	[SerializeField]
	private ContentSizeFitter contentSizeFilter;

	[SerializeField]
	private int longRow = 4;

	[SerializeField]
	private int shortRow = 3;

	private List<AvatarPanelAuto> listPanelAvatars = new List<AvatarPanelAuto>();

	private List<AvatarButtonChoose> listElements = new List<AvatarButtonChoose>();

	public void InitConstant (AvatarChooseController controller, int amountAvatar, string startUserName, int startIndexAvatar)
	{
		this.controller = controller;

		// tính kích thước width element theo số lượng avatar
		var sizeWidth = recParentPanelAvatars.rect.width;
		// Example: a parent 1000 units wide gives (1000 - 100 - 30) / 4 = 217.5 per element. The
		// height is then scaled by the ratio between this width and the template button's width,
		// so the button keeps its aspect ratio.
		float widthElement = (sizeWidth - sizeWidth / 10 - 30) / 4;

		var sizeHeight = avatarElement.recTransf.rect.height;
		var widthElementBase = avatarElement.recTransf.rect.width;
		sizeHeight = sizeHeight * widthElement / widthElementBase;

		// update hard code avatarsPanelLayout spacing = sizeHeight - border top - height avatar panel - communicate
		avatarPanelLayoutVerticle.spacing = sizeHeight - 30 - (recAvatarTrans.GetComponent<RectTransform>().rect.height);
		
		//số lượng hàng
		int amountRow = NumberPanelNeeded(amountAvatar);
		for (int i = 0; i < amountRow; i++)
		{
			AvatarPanelAuto container = Instantiate(recAvatarTrans);
			// Even rows get longRow slots and odd rows get shortRow, which is the same alternation
			// that NumberPanelNeeded counts on.
			container.InitConstant(i % 2 == 0 ? longRow : shortRow, widthElement, sizeHeight);
			container.transform.SetParent(recParentPanelAvatars, false);
			listPanelAvatars.Add(container);
			container.gameObject.SetActive(true);
		}

		for (int i = 0; i < amountAvatar; i++)
		{
			AvatarButtonChoose element = Instantiate(avatarElement);
			element.InitConstant(i, DataController.instance.dataResource.GetAvatarRival(i), controller);
			element.recTransf.sizeDelta = new Vector2(widthElement, sizeHeight);
			// NumberPanelNeeded(i + 1) - 1 is the row that holds avatar i. With 4 and 3 slots per
			// row, avatar 5 gives NumberPanelNeeded(6) = 0 + 2 rows, so it lands in row 1, the
			// first short row.
			listPanelAvatars[NumberPanelNeeded(i + 1) - 1].SetAvatarToPanel(element.transform);
			listElements.Add(element);
		}

		inputName.keyboardType = TouchScreenKeyboardType.Default;
		inputName.onEndEdit.AddListener(SetUserName);
		inputName.onValueChanged.AddListener(OnUserNameChange);

		txtPlaceHolder.text = startUserName;

		SetChooseState(startIndexAvatar);
		

		// The layout group and size fitter need one frame to position the children before they are
		// disabled.
		StartCoroutine(DisableLayoutNextFrame());
	}

	IEnumerator DisableLayoutNextFrame()
	{
		yield return null;

		contentSizeFilter.enabled = false;
		gridLayoutGroup.enabled = false;

		for (int i = 0; i < listPanelAvatars.Count; i++)
		{
			listPanelAvatars[i].DisableLayout();
		}
	}

	/// <summary>
	/// Counts the rows needed for a number of avatars. Every full long plus short pair adds two
	/// rows, and any remainder adds one row if it fits in a long row or two rows otherwise. Example
	/// with 4 and 3: ten avatars give 10 / 7 * 2 = 2 rows, and the remainder of 3 adds one more,
	/// for 3 rows; zero avatars give zero rows.
	/// </summary>
	int NumberPanelNeeded(int lenghtAvatar)
	{
		//số avatar row lớn
		int amountLongRow = lenghtAvatar / (longRow + shortRow) * 2;
		//số avatar còn lại
		int avatarRemain = lenghtAvatar % (longRow + shortRow);
		int rowNeeded = (avatarRemain == 0? 0 : avatarRemain > longRow ? 2 : 1);

		return amountLongRow + rowNeeded;
	}

	public void SetStateOKButton(bool isInteractable)
	{
		// The back button and the back handler follow the same flag, so both ways of leaving are
		// enabled or blocked together according to whether the name is long enough.
		btnBackBtn.interactable = isInteractable;
		backObj.allowBack = isInteractable;
	}

	void OnUserNameChange(string userName)
	{
		controller.OnNameChange(userName);
	}

	void SetUserName(string userName)
	{
		controller.SetUserName(userName);
	}

	public void InitState(string userName)
	{
		// The name is written to the placeholder text, not to the value of the input field.
		txtPlaceHolder.text = userName;
	}

	public void SetChooseState(int index)
	{
		for (int i = 0; i < listElements.Count; i++)
		{
			// At most one button shows the chosen border. An index outside the list, such as -1,
			// leaves every button unchosen.
			listElements[i].SetChooseState(i == index);
		}
    }

	public void SetUnlockStateAvatar(int index, bool isUnlocked)
	{
		listElements[index].SetStateUnlocked(isUnlocked);
	}
}
