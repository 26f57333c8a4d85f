// Stand-in for DOTween Pro's DOTweenAnimation (DG.Tweening): a component holding one tween set up in
// the scene (a scale of its own object), built at Start and played, paused or restarted on request.
using UnityEngine;

namespace DG.Tweening
{
    public class DOTweenAnimation : MonoBehaviour
    {
        public float duration = 1f;
        public int loops = 1;
        public LoopType loopType = LoopType.Restart;

        private Tween tween;

        private void Start()
        {
            if (tween != null)
                return;
            CreateTween();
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
            tween = transform.DOScale(Vector3.one, duration);
            tween.autoKill = false;
            tween.SetLoops(loops, loopType);
        }
    }
}
