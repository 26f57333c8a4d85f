// Stand-in for DOTween (DG.Tweening): the static entry point. It keeps the running tweens and
// advances them from a hidden runner object, made by the first tween, that survives scene loads.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        // New tweens ignore Time.timeScale when this is set.
        public static bool defaultTimeScaleIndependent;

        private static readonly List<Tween> tweens = new List<Tween>();
        private static DOTweenRunner runner;

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            float startValue = 0f;
            Tweener tween = new Tweener();
            tween.duration = duration;
            tween.onStartup = () => startValue = getter();
            tween.applyPosition = p => setter(startValue + (endValue - startValue) * p);
            return Add(tween);
        }

        // Kills the tweens whose target is the given object; with complete they first jump to their end.
        public static int Kill(object targetOrId, bool complete = false)
        {
            int count = 0;
            foreach (Tween tween in tweens.ToArray())
            {
                if (tween.killed || !Equals(tween.target, targetOrId))
                    continue;
                tween.Kill(complete);
                count++;
            }
            return count;
        }

        internal static T Add<T>(T tween) where T : Tween
        {
            if (!tweens.Contains(tween))
                tweens.Add(tween);
            if (runner == null)
            {
                GameObject go = new GameObject("[DOTween]");
                UnityEngine.Object.DontDestroyOnLoad(go);
                runner = go.AddComponent<DOTweenRunner>();
            }
            return tween;
        }

        internal static void Update()
        {
            foreach (Tween tween in tweens.ToArray())
            {
                try
                {
                    tween.Step(tween.isIndependentUpdate ? Time.unscaledDeltaTime : Time.deltaTime);
                }
                catch (Exception e)
                {
                    // The target went away or a callback failed: the tween stops, as in DOTween's safe mode.
                    tween.killed = true;
                    Debug.LogWarning("DOTween: a tween stopped: " + e);
                }
            }
            tweens.RemoveAll(t => t.killed);
        }

        internal static void Clear()
        {
            tweens.Clear();
        }
    }

    // The tweens live as long as their runner: when the engine destroys it, they go with it.
    internal class DOTweenRunner : MonoBehaviour
    {
        private void Update()
        {
            DOTween.Update();
        }

        private void OnDestroy()
        {
            DOTween.Clear();
        }
    }
}
