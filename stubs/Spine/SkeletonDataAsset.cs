// Stand-in for Spine.Unity's SkeletonDataAsset: the asset a skeleton is built from. Here it lists
// the animations it knows (name, duration, timed events); any other name gets the default duration.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Spine.Unity
{
    public class SkeletonDataAsset : ScriptableObject
    {
        [Serializable]
        public class AnimationInfo
        {
            public string name;
            public float duration = SkeletonData.DefaultDuration;
            public List<EventInfo> events = new List<EventInfo>();
        }

        [Serializable]
        public class EventInfo
        {
            public string name;
            public float time;
        }

        public List<AnimationInfo> animations = new List<AnimationInfo>();

        [NonSerialized] private SkeletonData skeletonData;

        /// <summary>
        /// quiet is ignored here, and the data is built from the inspector's animations list and
        /// cached, whereas Spine.Unity reads it from the asset's skeleton and atlas files.
        /// </summary>
        public SkeletonData GetSkeletonData(bool quiet)
        {
            if (skeletonData != null)
                return skeletonData;
            skeletonData = new SkeletonData();
            if (animations != null)
            {
                foreach (AnimationInfo info in animations)
                {
                    if (info == null || string.IsNullOrEmpty(info.name))
                        continue;
                    Spine.Animation animation = new Spine.Animation(info.name, info.duration);
                    if (info.events != null)
                    {
                        foreach (EventInfo e in info.events)
                        {
                            if (e != null && !string.IsNullOrEmpty(e.name))
                                animation.events.Add(new Spine.Event(e.time, new EventData(e.name)));
                        }
                    }
                    skeletonData.AddAnimation(animation);
                }
            }
            return skeletonData;
        }
    }
}
