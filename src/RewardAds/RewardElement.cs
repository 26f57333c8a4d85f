/*
 * One reward slot in the video-reward panel. It shows an icon at its sprite's native size and an
 * amount as a number or free text, and exposes the icon's transform as a starting point for reward
 * effects.
 */
using UnityEngine;
using UnityEngine.UI;
namespace RewardAds
{
    public class RewardElement : MonoBehaviour
    {
        [SerializeField]
        private Image imgReward;

        [SerializeField]
        private Text txtAmount;

        private UI_VideoRewardController controller;

        private int index;

        public void InitConstant(int index,UI_VideoRewardController controller)
        {
            this.index = index;
            this.controller = controller;
        }

        /// <summary>
        /// SetNativeSize resizes the image to match the new sprite.
        /// </summary>
        public void SetIcon( Sprite sprIcon)
        {
            imgReward.sprite = sprIcon;
            imgReward.SetNativeSize();
            
        }

        public void SetAmount(int value)
        {
            txtAmount.text = value.ToString();
        }

        public void SetValueString( string value)
        {
            txtAmount.text =  value;
        }

        public Transform GetTransformImage()
        {
            return imgReward.transform;
        }
    }
}
