// Stand-in for Spine.Unity's AnimationReferenceAsset: an asset naming one animation of a skeleton
// data asset (its own name when animationName is empty), usable wherever a Spine.Animation is.
using UnityEngine;

namespace Spine.Unity
{
    public class AnimationReferenceAsset : ScriptableObject
    {
        [SerializeField] protected SkeletonDataAsset skeletonDataAsset;
        [SerializeField] protected string animationName;

        public Spine.Animation Animation
        {
            get
            {
                SkeletonData data = skeletonDataAsset != null ? skeletonDataAsset.GetSkeletonData(true) : new SkeletonData();
                return data.FindAnimation(string.IsNullOrEmpty(animationName) ? name : animationName);
            }
        }

        public static implicit operator Spine.Animation(AnimationReferenceAsset asset)
        {
            return asset.Animation;
        }
    }
}
