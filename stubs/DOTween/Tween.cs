// Stand-in for DOTween (DG.Tweening): a tween that moves a value from where it stands at its first
// update to an end value over a duration of the engine's virtual time, setting the value each frame,
// then calling OnUpdate and, at the end, OnComplete.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public delegate T DOGetter<out T>();

    public delegate void DOSetter<in T>(T pNewValue);

    public enum LoopType
    {
        Restart,
        Yoyo,
        Incremental
    }

    public abstract class Tween
    {
        internal object target;
        internal float duration;
        internal int loops = 1;
        internal LoopType loopType = LoopType.Restart;
        internal bool isIndependentUpdate = DOTween.defaultTimeScaleIndependent;
        internal bool autoKill = true;
        internal bool isPlaying = true;
        internal bool isComplete;
        internal bool killed;
        internal TweenCallback onUpdate;
        internal TweenCallback onComplete;

        // Reads the start values; runs once, at the first update.
        internal Action onStartup;
        // Sets the value for a position 0..1 between start and end.
        internal Action<float> applyPosition;
        // Eases the position of a loop; DOTween's default ease is OutQuad.
        internal Func<float, float> ease = t => -t * (t - 2f);

        private bool started;
        private float elapsed;

        internal void Step(float deltaTime)
        {
            if (killed || !isPlaying || isComplete)
                return;
            if (IsTargetDestroyed())
            {
                killed = true;
                return;
            }
            if (!started)
            {
                started = true;
                if (onStartup != null)
                    onStartup();
            }
            elapsed += deltaTime;

            bool reachedEnd = duration <= 0f || (loops >= 0 && elapsed >= duration * Math.Max(loops, 1));
            float position;
            if (reachedEnd)
            {
                int lastLoop = Math.Max(loops, 1) - 1;
                position = loopType == LoopType.Yoyo && lastLoop % 2 == 1 ? 0f : 1f;
            }
            else
            {
                int loop = (int)(elapsed / duration);
                float inLoop = (elapsed - loop * duration) / duration;
                if (loopType == LoopType.Yoyo && loop % 2 == 1)
                    inLoop = 1f - inLoop;
                position = ease(inLoop);
            }

            if (applyPosition != null)
                applyPosition(position);
            if (onUpdate != null)
                onUpdate();
            if (reachedEnd)
                Finish();
        }

        // Jumps to the end value and runs OnComplete.
        internal void Complete()
        {
            if (killed || isComplete)
                return;
            if (!started)
            {
                started = true;
                if (onStartup != null)
                    onStartup();
            }
            if (applyPosition != null)
                applyPosition(loopType == LoopType.Yoyo && Math.Max(loops, 1) % 2 == 0 ? 0f : 1f);
            Finish();
        }

        internal void Restart()
        {
            killed = false;
            isComplete = false;
            elapsed = 0f;
            isPlaying = true;
            if (started && applyPosition != null)
                applyPosition(0f);
            DOTween.Add(this);
        }

        private void Finish()
        {
            isComplete = true;
            if (autoKill)
                killed = true;
            if (onComplete != null)
                onComplete();
        }

        private bool IsTargetDestroyed()
        {
            UnityEngine.Object unityTarget = target as UnityEngine.Object;
            return target is UnityEngine.Object && unityTarget == null;
        }
    }

    public class Tweener : Tween
    {
    }
}
