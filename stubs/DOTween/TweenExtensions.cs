// Stand-in for DOTween (DG.Tweening): the chained settings (OnComplete, OnUpdate, SetLoops) and Kill.
namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t != null)
                t.onComplete = action;
            return t;
        }

        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t != null)
                t.onUpdate = action;
            return t;
        }

        // loops -1 repeats for ever.
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            if (t != null)
            {
                t.loops = loops < 0 ? -1 : loops;
                t.loopType = loopType;
            }
            return t;
        }
    }

    public static class TweenExtensions
    {
        // A null tween is ignored; with complete the tween first jumps to its end and calls OnComplete.
        public static void Kill(this Tween t, bool complete = false)
        {
            if (t == null || t.killed)
                return;
            if (complete)
                t.Complete();
            t.killed = true;
        }
    }
}
