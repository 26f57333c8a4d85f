// Stand-in for DOTween (DG.Tweening): the tween shortcuts on Transform and Component.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 start = Vector3.zero;
            return Shortcut.Make(target, duration, () => start = target.localScale,
                p => target.localScale = Shortcut.Lerp(start, endValue, p));
        }

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            Vector3 start = Vector3.zero;
            return Shortcut.Make(target, duration, () => start = target.position,
                p => target.position = Shortcut.Snap(Shortcut.Lerp(start, endValue, p), snapping));
        }

        public static Tweener DOMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            float start = 0f;
            return Shortcut.Make(target, duration, () => start = target.position.x, p =>
            {
                Vector3 position = target.position;
                float x = start + (endValue - start) * p;
                position.x = snapping ? (float)Math.Round(x) : x;
                target.position = position;
            });
        }

        // Shakes the scale around where it stands by punch, fading out and ending where it started.
        public static Tweener DOPunchScale(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f)
        {
            Vector3 start = Vector3.zero;
            Tweener tween = Shortcut.Make(target, duration, () => start = target.localScale, p =>
            {
                float wave = (float)Math.Sin(p * Math.Max(vibrato, 1) * Math.PI);
                if (wave < 0f)
                    wave *= Mathf.Clamp01(elasticity);
                target.localScale = start + punch * (wave * (1f - p));
            });
            tween.ease = p => p;
            return tween;
        }

        public static int DOKill(this Component target, bool complete = false)
        {
            return DOTween.Kill(target, complete);
        }
    }

    internal static class Shortcut
    {
        internal static Tweener Make(object target, float duration, Action startup, Action<float> apply)
        {
            Tweener tween = new Tweener();
            tween.target = target;
            tween.duration = duration;
            tween.onStartup = startup;
            tween.applyPosition = apply;
            return DOTween.Add(tween);
        }

        internal static float Lerp(float a, float b, float p)
        {
            return a + (b - a) * p;
        }

        internal static Vector3 Lerp(Vector3 a, Vector3 b, float p)
        {
            return new Vector3(Lerp(a.x, b.x, p), Lerp(a.y, b.y, p), Lerp(a.z, b.z, p));
        }

        internal static Vector2 Lerp(Vector2 a, Vector2 b, float p)
        {
            return new Vector2(Lerp(a.x, b.x, p), Lerp(a.y, b.y, p));
        }

        internal static Color Lerp(Color a, Color b, float p)
        {
            return new Color(Lerp(a.r, b.r, p), Lerp(a.g, b.g, p), Lerp(a.b, b.b, p), Lerp(a.a, b.a, p));
        }

        internal static Vector3 Snap(Vector3 v, bool snapping)
        {
            return snapping ? new Vector3((float)Math.Round(v.x), (float)Math.Round(v.y), (float)Math.Round(v.z)) : v;
        }
    }
}
