/*
 * Builds and fills the reward row of a video-reward panel. InitConstant clones the rewardElement
 * prefab once per reward under transElementParent and keeps the clones in order. The Set methods
 * and GetTransform then address slots by that index, so they must follow InitConstant and use
 * indexes below the count it was given.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
namespace RewardAds
{
    public class UI_VideoRewardView : MonoBehaviour
    {
        [SerializeField]
        private RewardElement rewardElement;

        [SerializeField]
        private Transform transElementParent;

        [SerializeField]
        private Text txtDescription;

        private List<RewardElement> listRewardElements = new List<RewardElement>();

        public void InitConstant(int numberEnement, UI_VideoRewardController controller)
        {
            for (int i = 0; i < numberEnement; i++)
            {
                // Calling InitConstant again appends more slots rather than replacing the existing
                // ones.
                RewardElement rewardElementItem = Instantiate(rewardElement);
                rewardElementItem.InitConstant(i, controller);
                // Passing false keeps the prefab's local layout instead of its world position.
                rewardElementItem.transform.SetParent(transElementParent, false);
                listRewardElements.Add(rewardElementItem);
            }
        }

        public void SetDecription(string desciption)
        {
            // Turns literal backslash-n sequences from the data into real line breaks.
            txtDescription.text = desciption.Replace("\\n","\n");
        }

        public void SetIcon(int index, Sprite sprIcon)
        {
            listRewardElements[index].SetIcon(sprIcon);
        }

        public void SetValue(int index, int value)
        {
            listRewardElements[index].SetAmount(value);
        }

        public void SetValue(int index, string value)
        {
            listRewardElements[index].SetValueString(value);
        }

        public Transform GetTransform(int index)
        {
            return listRewardElements[index].GetTransformImage();
        }
    }
}
