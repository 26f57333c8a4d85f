// Stand-in for Spine.Unity's SkeletonGraphic: the UI form of SkeletonAnimation - a MaskableGraphic
// that builds a Skeleton from its SkeletonDataAsset and plays its AnimationState on the engine's
// scaled time each frame. Nothing is drawn.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Spine.Unity
{
    public class SkeletonGraphic : MaskableGraphic
    {
        public SkeletonDataAsset skeletonDataAsset;
        public string initialSkinName;

        [NonSerialized] private Skeleton skeleton;
        [NonSerialized] private Spine.AnimationState state;
        [NonSerialized] private bool valid;

        public Skeleton Skeleton
        {
            get
            {
                Initialize(false);
                return skeleton;
            }
        }

        public Spine.AnimationState AnimationState
        {
            get
            {
                Initialize(false);
                return state;
            }
        }

        public void Initialize(bool overwrite)
        {
            if (valid && !overwrite)
                return;
            skeleton = new Skeleton(skeletonDataAsset != null ? skeletonDataAsset.GetSkeletonData(false) : new SkeletonData());
            if (!string.IsNullOrEmpty(initialSkinName))
                skeleton.SetSkin(initialSkinName);
            state = new Spine.AnimationState(skeleton.Data);
            valid = true;
        }

        private void Awake()
        {
            Initialize(false);
        }

        private void Update()
        {
            if (valid)
                state.Update(Time.deltaTime);
        }
    }
}
