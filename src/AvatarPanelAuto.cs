/*
 * One row panel of the avatar grid. InitConstant fills the row with a given number of sized, empty
 * slot objects. SetAvatarToPanel then parents an avatar into the first active slot that has no
 * child yet, and DisableLayout stops the horizontal layout from moving the slots afterwards.
 */
using UnityEngine;
using UnityEngine.UI;

public class AvatarPanelAuto : MonoBehaviour
{
    [SerializeField]
    private HorizontalLayoutGroup horizonLayout;

    private int numberElement;

	[SerializeField]
	private RectTransform transfAvatar;
	
	public void InitConstant(int amountElement, float sizeWidth, float sizeHeight)
	{
		for (int i = 0; i < amountElement; i++)
		{
			RectTransform element = Instantiate(transfAvatar);
			element.sizeDelta = new Vector2(sizeWidth, sizeHeight);
			element.gameObject.SetActive(true);
			element.SetParent(transform, false);
		}
	}
    
    public void DisableLayout()
    {
        horizonLayout.enabled = false;
    }

    public void SetAvatarToPanel(Transform avatar)
    {
		for (int i = 0; i < transform.childCount; i++)
		{
            Transform trans = transform.GetChild(i);

            if (!trans.gameObject.activeSelf)
            {
                continue;
            }

            if (trans.childCount != 0)
            {
                continue;
            }

            // If every slot already holds a child, the loop ends and the avatar is not reparented.
            avatar.SetParent(trans, false);
            return;
        }
    }
}
