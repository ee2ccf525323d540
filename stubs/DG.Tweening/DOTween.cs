// Stand-in for the DOTween library's entry points, settings and shortcuts: our own small implementation.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        internal static readonly List<Tween> tweens = new List<Tween>();

        public static Sequence Sequence() => new Sequence();

        // Called by EngineLoop.Frame: moves every running tween; one whose target was destroyed is killed silently.
        internal static void Update(float deltaTime)
        {
            foreach (var tween in tweens.ToArray())
            {
                if (tween.killed || tween.parent != null)
                    continue;
                if (tween.target is UnityEngine.Object obj && !obj)
                {
                    tween.killed = true;
                    continue;
                }
                tween.elapsed += deltaTime;
                try
                {
                    tween.Goto(tween.elapsed);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
            tweens.RemoveAll(t => t.killed || t.parent != null);
        }

        internal static int Kill(object target)
        {
            int count = 0;
            foreach (var tween in tweens.ToArray())
            {
                if (!tween.killed && tween.parent == null && ReferenceEquals(tween.target, target))
                {
                    tween.Kill();
                    count++;
                }
            }
            return count;
        }
    }

    public static class DOVirtual
    {
        public static Tweener Float(float from, float to, float duration, TweenCallback<float> onVirtualUpdate) =>
            new Tweener(null, duration, null, t => onVirtualUpdate(from + (to - from) * t));

        /// <summary>
        /// The ignoreTimeScale argument is ignored here, unlike DOTween, where true runs the call
        /// on unscaled time.
        /// </summary>
        public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true) =>
            new Tweener(null, 0, null, null).SetDelay(delay).OnComplete(callback);
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T tween, Ease ease) where T : Tween
        {
            tween.ease = ease;
            return tween;
        }

        // loops: -1 repeats forever.
        public static T SetLoops<T>(this T tween, int loops, LoopType loopType = LoopType.Restart) where T : Tween
        {
            tween.loops = loops;
            tween.loopType = loopType;
            return tween;
        }

        public static T SetDelay<T>(this T tween, float delay) where T : Tween
        {
            tween.delay = delay;
            return tween;
        }

        // There is no time scale here, so every tween runs on the game clock either way.
        public static T SetUpdate<T>(this T tween, bool isIndependentUpdate) where T : Tween => tween;

        public static T OnComplete<T>(this T tween, TweenCallback action) where T : Tween
        {
            tween.onComplete = action;
            return tween;
        }

        public static T OnStepComplete<T>(this T tween, TweenCallback action) where T : Tween
        {
            tween.onStepComplete = action;
            return tween;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            var from = Vector3.zero;
            return new Tweener(target, duration, () => from = target.position, t => target.position = from + (endValue - from) * t);
        }

        public static Tweener DOMoveY(this Transform target, float endValue, float duration) =>
            To(target, duration, () => target.position.y, y => target.position = new Vector3(target.position.x, y, target.position.z), endValue);

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration) =>
            To(target, duration, () => target.localPosition.y,
                y => target.localPosition = new Vector3(target.localPosition.x, y, target.localPosition.z), endValue);

        public static Tweener DOScale(this Transform target, float endValue, float duration) =>
            target.DOScale(new Vector3(endValue, endValue, endValue), duration);

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            var from = Vector3.zero;
            return new Tweener(target, duration, () => from = target.localScale, t => target.localScale = from + (endValue - from) * t);
        }

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration) =>
            To(target, duration, () => target.alpha, a => target.alpha = a, endValue);

        public static Tweener DOAnchorPosY(this RectTransform target, float endValue, float duration) =>
            To(target, duration, () => target.anchoredPosition.y, y => target.anchoredPosition = new Vector2(target.anchoredPosition.x, y), endValue);

        // Kills the running tweens whose target is this object and returns how many.
        public static int DOKill(this Component target) => DOTween.Kill(target);

        static Tweener To(object target, float duration, Func<float> get, Action<float> set, float endValue)
        {
            float from = 0;
            return new Tweener(target, duration, () => from = get(), t => set(from + (endValue - from) * t));
        }
    }
}
