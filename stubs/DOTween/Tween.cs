/*
 * A small working replacement for the DG.Tweening tween library, written from the game's calls.
 * A tween moves one value of a target (a position, rotation or scale, kept as a Vector3) from
 * where it stands when the tween first starts to an end value, over frames, after a delay, with
 * an ease. Tweens play as soon as they are made and are killed when their target is destroyed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>
    /// Only four of DOTween's eases exist here. A tween that never gets SetEase runs Linear, the
    /// first value, while DOTween's default ease is OutQuad.
    /// </summary>
    public enum Ease
    {
        Linear,
        InBack,
        OutBack,
        InOutSine
    }

    public enum RotateMode
    {
        Fast
    }

    public enum LoopType
    {
        Restart,
        Yoyo
    }

    public class Tween
    {
        internal object target;
        internal object id;
        internal float duration;
        internal float delay;
        internal Ease ease;
        internal int loops = 1;
        internal LoopType loopType;
        internal bool autoKill = true;
        internal TweenCallback onComplete;
        internal Func<Vector3> getter;
        internal Action<Vector3> setter;
        internal Vector3 endValue;
        internal bool shortestAngle;
        internal bool killed;

        private Vector3 startValue;
        private bool started;
        private bool playing;
        private bool backwards;
        private bool complete;
        private float waited;
        private float position;

        internal bool TargetGone
        {
            get { return target is UnityEngine.Object o && !o; }
        }

        internal void Play()
        {
            if (!complete || backwards)
            {
                playing = true;
            }
        }

        internal void Restart(bool includeDelay = true, float changeDelayTo = -1)
        {
            if (changeDelayTo >= 0)
            {
                delay = changeDelayTo;
            }
            Rewind(includeDelay);
            playing = true;
        }

        internal void Rewind(bool includeDelay = true)
        {
            position = 0;
            waited = includeDelay ? 0 : delay;
            backwards = false;
            complete = false;
            playing = false;
            if (started)
            {
                setter(startValue);
            }
        }

        /// <summary>Takes the current value as the start, as if the tween had not started yet.</summary>
        internal void Unstart()
        {
            started = false;
        }

        internal void PlayBackwards()
        {
            if (position > 0)
            {
                backwards = true;
                playing = true;
            }
        }

        internal void Advance(float dt)
        {
            if (!playing || killed)
            {
                return;
            }
            if (!backwards && waited < delay)
            {
                waited += dt;
                if (waited < delay)
                {
                    return;
                }
                dt = waited - delay;
            }
            if (!started)
            {
                started = true;
                startValue = getter();
                if (shortestAngle)
                {
                    while (endValue.z - startValue.z > 180) startValue.z += 360;
                    while (startValue.z - endValue.z > 180) startValue.z -= 360;
                }
            }
            float total = loops < 0 ? float.MaxValue : duration * loops;
            position += backwards ? -dt : dt;
            if (backwards && position <= 0)
            {
                position = 0;
                playing = false;
                backwards = false;
                setter(startValue);
                return;
            }
            if (!backwards && position >= total)
            {
                position = total;
                Apply(loops - 1, 1f);
                playing = false;
                complete = true;
                if (autoKill)
                {
                    killed = true;
                }
                if (onComplete != null)
                {
                    onComplete();
                }
                return;
            }
            if (duration <= 0)
            {
                return;
            }
            int loop = (int)(position / duration);
            Apply(loop, (position - loop * duration) / duration);
        }

        private void Apply(int loop, float t)
        {
            if (loopType == LoopType.Yoyo && loop % 2 == 1)
            {
                t = 1f - t;
            }
            setter(Vector3.LerpUnclamped(startValue, endValue, Eased(t)));
        }

        private float Eased(float t)
        {
            const float s = 1.70158f;
            switch (ease)
            {
                case Ease.InBack:
                    return t * t * ((s + 1) * t - s);
                case Ease.OutBack:
                    t -= 1;
                    return t * t * ((s + 1) * t + s) + 1;
                case Ease.InOutSine:
                    return -0.5f * ((float)Math.Cos(Math.PI * t) - 1);
                default:
                    return t;
            }
        }
    }

    public class Tweener : Tween
    {
    }

    /// <summary>Runs every live tween once a frame, from its own object kept across scene loads.</summary>
    public class DOTweenRunner : MonoBehaviour
    {
        private void Update()
        {
            DOTween.Advance(Time.deltaTime);
        }
    }

    public static class DOTween
    {
        private static readonly List<Tween> tweens = new List<Tween>();
        private static DOTweenRunner runner;

        internal static Tweener Add(object target, Func<Vector3> getter, Action<Vector3> setter, Vector3 endValue, float duration)
        {
            if (runner == null)
            {
                GameObject go = new GameObject("[DOTween]");
                UnityEngine.Object.DontDestroyOnLoad(go);
                runner = go.AddComponent<DOTweenRunner>();
            }
            Tweener t = new Tweener { target = target, getter = getter, setter = setter, endValue = endValue, duration = duration };
            tweens.Add(t);
            t.Play();
            return t;
        }

        internal static void Advance(float dt)
        {
            tweens.RemoveAll(t => t.killed || t.TargetGone);
            foreach (Tween t in tweens.ToArray())
            {
                if (!t.TargetGone)
                {
                    t.Advance(dt);
                }
            }
        }

        private static int Each(Func<Tween, bool> match, Action<Tween> act)
        {
            int count = 0;
            foreach (Tween t in tweens.ToArray())
            {
                if (!t.killed && !t.TargetGone && match(t))
                {
                    act(t);
                    count++;
                }
            }
            return count;
        }

        private static bool Is(Tween t, object targetOrId)
        {
            return Equals(t.id, targetOrId) || ReferenceEquals(t.target, targetOrId);
        }

        public static int Play(object targetOrId)
        {
            return Each(t => Is(t, targetOrId), t => t.Play());
        }

        public static int Restart(object targetOrId, bool includeDelay = true, float changeDelayTo = -1)
        {
            return Each(t => Is(t, targetOrId), t => t.Restart(includeDelay, changeDelayTo));
        }

        public static int Restart(object target, object id, bool includeDelay = true, float changeDelayTo = -1)
        {
            return Each(t => ReferenceEquals(t.target, target) && Equals(t.id, id), t => t.Restart(includeDelay, changeDelayTo));
        }

        public static int Rewind(object targetOrId, bool includeDelay = true)
        {
            return Each(t => Is(t, targetOrId), t => t.Rewind(includeDelay));
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.delay = delay;
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }

        public static T Play<T>(this T t) where T : Tween
        {
            t.Play();
            return t;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.Add(target, () => target.position, v => target.position = v, endValue, duration);
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.Add(target, () => target.localPosition, v => target.localPosition = v, endValue, duration);
        }

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            // Only the z angle is tweened. The x and y of endValue and the mode are ignored, and
            // the result always has zero x and y. DOTween turns all three axes.
            Tweener t = DOTween.Add(target, () => target.rotation.eulerAngles, v => target.rotation = Quaternion.Euler(0, 0, v.z), endValue, duration);
            t.shortestAngle = true;
            return t;
        }

        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            // As with DORotate here, only the z angle of the local rotation moves and x and y are
            // set to zero, unlike DOTween.
            Tweener t = DOTween.Add(target, () => target.localRotation.eulerAngles, v => target.localRotation = Quaternion.Euler(0, 0, v.z), endValue, duration);
            t.shortestAngle = true;
            return t;
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.Add(target, () => target.localScale, v => target.localScale = v, endValue, duration);
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration)
        {
            return DOTween.Add(target, () => target.anchoredPosition, v => target.anchoredPosition = v, endValue, duration);
        }

        public static Tweener DOSizeDelta(this RectTransform target, Vector2 endValue, float duration)
        {
            return DOTween.Add(target, () => target.sizeDelta, v => target.sizeDelta = v, endValue, duration);
        }
    }
}
