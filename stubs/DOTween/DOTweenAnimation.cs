// Stand-in for DOTween Pro's DOTweenAnimation (DG.Tweening): a component holding one tween set up in
// the scene (scale, move or fade of its own object), built at Start and played, paused or restarted
// on request.
using UnityEngine;

namespace DG.Tweening
{
    public enum DOTweenAnimationType
    {
        None,
        Move,
        LocalMove,
        Scale,
        Fade
    }

    public class DOTweenAnimation : MonoBehaviour
    {
        public DOTweenAnimationType animationType = DOTweenAnimationType.Scale;
        public float duration = 1f;
        public int loops = 1;
        public LoopType loopType = LoopType.Restart;
        public float endValueFloat;
        public Vector3 endValueV3 = Vector3.one;
        public bool isRelative;
        public bool autoPlay = true;

        private Tween tween;

        private void Start()
        {
            if (tween != null)
                return;
            CreateTween();
            if (!autoPlay && tween != null)
                tween.isPlaying = false;
        }

        public void DOPlay()
        {
            CreateTween();
            if (tween != null)
                tween.isPlaying = true;
        }

        public void DOPause()
        {
            CreateTween();
            if (tween != null)
                tween.isPlaying = false;
        }

        public void DORestart()
        {
            CreateTween();
            if (tween != null)
                tween.Restart();
        }

        private void OnDestroy()
        {
            if (tween != null)
                tween.Kill();
        }

        private void CreateTween()
        {
            if (tween != null)
                return;
            Transform trans = transform;
            switch (animationType)
            {
                case DOTweenAnimationType.Move:
                    tween = trans.DOMove(isRelative ? trans.position + endValueV3 : endValueV3, duration);
                    break;
                case DOTweenAnimationType.LocalMove:
                    Vector3 localStart = Vector3.zero;
                    Vector3 localEnd = endValueV3;
                    tween = Shortcut.Make(trans, duration, () =>
                    {
                        localStart = trans.localPosition;
                        if (isRelative)
                            localEnd = localStart + endValueV3;
                    }, p => trans.localPosition = Shortcut.Lerp(localStart, localEnd, p));
                    break;
                case DOTweenAnimationType.Scale:
                    tween = trans.DOScale(isRelative ? trans.localScale + endValueV3 : endValueV3, duration);
                    break;
                case DOTweenAnimationType.Fade:
                    CanvasGroup group = GetComponent<CanvasGroup>();
                    if (group != null)
                        tween = group.DOFade(endValueFloat, duration);
                    break;
            }
            if (tween == null)
                return;
            tween.autoKill = false;
            tween.SetLoops(loops, loopType);
        }
    }
}
