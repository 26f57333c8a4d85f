/*
 * One slot on the level-up ring. InitData shows a reward icon with its amount text. SetNotReceived
 * swaps in the given sprite, such as a tick, and hides the text.
 */
using UnityEngine;
using UnityEngine.UI;

public class RewardElement : MonoBehaviour
{
    [SerializeField]
    private Image imgReward;
    [SerializeField]
    private Text txtAmount;
    public void InitData(Sprite sprReward, string amount)
    {
        if (!txtAmount.gameObject.activeSelf)
            txtAmount.gameObject.SetActive(true);
        imgReward.sprite = sprReward;
        imgReward.SetNativeSize();
        txtAmount.text = amount;
    }

    public void SetNotReceived(Sprite tickSpr)
    {
        imgReward.sprite = tickSpr;
        imgReward.SetNativeSize();
        if (txtAmount.gameObject.activeSelf)
            txtAmount.gameObject.SetActive(false);
    }
}
