// Stand-in for Spine.Unity's SkeletonRenderer and SkeletonAnimation: a component that builds a
// Skeleton from its SkeletonDataAsset (with the initial skin) and, for SkeletonAnimation, plays its
// AnimationState on the engine's scaled time each frame. Nothing is drawn.
using System;
using UnityEngine;

namespace Spine.Unity
{
    public class SkeletonRenderer : MonoBehaviour
    {
        public SkeletonDataAsset skeletonDataAsset;
        public string initialSkinName;

        [NonSerialized] public Skeleton skeleton;
        [NonSerialized] public bool valid;

        public Skeleton Skeleton
        {
            get
            {
                Initialize(false);
                return skeleton;
            }
        }

        // Rebuilds the skeleton when overwrite is set or it wasn't built yet.
        public virtual void Initialize(bool overwrite)
        {
            if (valid && !overwrite)
                return;
            skeleton = new Skeleton(skeletonDataAsset != null ? skeletonDataAsset.GetSkeletonData(false) : new SkeletonData());
            if (!string.IsNullOrEmpty(initialSkinName))
                skeleton.SetSkin(initialSkinName);
            valid = true;
        }

        private void Awake()
        {
            Initialize(false);
        }
    }

    public class SkeletonAnimation : SkeletonRenderer
    {
        [NonSerialized] public Spine.AnimationState state;

        public Spine.AnimationState AnimationState
        {
            get
            {
                Initialize(false);
                return state;
            }
        }

        public override void Initialize(bool overwrite)
        {
            if (valid && !overwrite)
                return;
            base.Initialize(overwrite);
            state = new Spine.AnimationState(skeleton.Data);
        }

        private void Update()
        {
            if (valid)
                state.Update(Time.deltaTime);
        }
    }
}
