/*
 * A small working replacement for the DG.Tweening tween library: the tween component that a
 * scene configures. It builds its tween in Awake, with the game object as target and its id.
 */
using UnityEngine;

namespace DG.Tweening
{
    public class DOTweenAnimation : MonoBehaviour
    {
        public enum AnimationType
        {
            Move,
            LocalMove,
            Rotate,
            Scale
        }

        public string id = "";
        public AnimationType animationType;
        public Vector3 endValueV3;
        public float duration = 1f;
        public float delay;
        public Ease easeType;
        /// <summary>-1 loops for ever.</summary>
        public int loops = 1;
        public LoopType loopType;
        public bool autoPlay = true;
        public UnityEvent onComplete = new UnityEvent();

        private Tween tween;

        private void Awake()
        {
            Transform t = transform;
            switch (animationType)
            {
                case AnimationType.Move:
                    tween = t.DOMove(endValueV3, duration);
                    break;
                case AnimationType.LocalMove:
                    tween = t.DOLocalMove(endValueV3, duration);
                    break;
                case AnimationType.Rotate:
                    // Rotate tweens the local rotation here, while DOTween's component turns the
                    // world rotation for Rotate.
                    tween = t.DOLocalRotate(endValueV3, duration);
                    break;
                default:
                    tween = t.DOScale(endValueV3, duration);
                    break;
            }
            tween.target = gameObject;
            tween.id = id;
            tween.delay = delay;
            tween.ease = easeType;
            tween.loops = loops;
            tween.loopType = loopType;
            // Tweens made here are never auto-killed, unlike DOTween's component, which has an
            // autoKill option that is on by default.
            tween.autoKill = false;
            tween.onComplete = onComplete.Invoke;
            if (!autoPlay)
            {
                tween.Rewind();
            }
        }

        public void DORestart()
        {
            DORestart(false);
        }

        /// <summary>fromHere takes the current value as the new start.</summary>
        public void DORestart(bool fromHere)
        {
            if (fromHere)
            {
                tween.Unstart();
            }
            tween.Restart();
        }

        public void DOPlayBackwards()
        {
            tween.PlayBackwards();
        }

        public void DORestartAllById(string id)
        {
            DOTween.Restart(id);
        }
    }
}
