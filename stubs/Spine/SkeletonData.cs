// Stand-in for the Spine runtime (spine-csharp): the skeleton's data - its animations, each with a
// name, a duration and timed events. An animation the data doesn't list gets DefaultDuration.
using System.Collections.Generic;

namespace Spine
{
    public class SkeletonData
    {
        public const float DefaultDuration = 1f;

        private readonly Dictionary<string, Animation> animations = new Dictionary<string, Animation>();

        internal void AddAnimation(Animation animation)
        {
            animations[animation.Name] = animation;
        }

        /// <summary>
        /// A name the data doesn't list gets a new animation of DefaultDuration, which is stored
        /// for later lookups; spine-csharp's FindAnimation returns null for an unknown name.
        /// </summary>
        public Animation FindAnimation(string animationName)
        {
            if (animationName == null)
                return null;
            Animation animation;
            if (!animations.TryGetValue(animationName, out animation))
            {
                animation = new Animation(animationName, DefaultDuration);
                animations[animationName] = animation;
            }
            return animation;
        }
    }

    public class Animation
    {
        internal readonly List<Event> events = new List<Event>();

        public Animation(string name, float duration)
        {
            Name = name;
            Duration = duration;
        }

        public string Name { get; private set; }

        public float Duration { get; set; }
    }

    public class EventData
    {
        public EventData(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }

    public class Event
    {
        public Event(float time, EventData data)
        {
            Time = time;
            Data = data;
        }

        public EventData Data { get; private set; }

        public float Time { get; private set; }
    }
}
