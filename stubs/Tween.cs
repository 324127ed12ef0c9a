/*
 * Stand-in for DOTween (DG.Tweening): tweens run over the frames that Engine.Tick drives, set
 * their value each frame and call OnComplete at the end; a tween whose target is destroyed is killed
 * without completing, as DOTween's safe mode does. Called members only.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);
}

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public enum Ease { Unset, Linear, OutQuad }
    public enum RotateMode { Fast, FastBeyond360, WorldAxisAdd, LocalAxisAdd }

    public class Tween
    {
        internal float duration, elapsed;
        internal int loops = 1;
        internal bool playing = true, autoKill = true, killed;
        internal Action<float> apply;
        internal TweenCallback onComplete;
        internal UnityEngine.Object target;
        public bool IsPlaying() => playing && !killed;
        /// <summary>
        /// Kill(true) here only calls OnComplete, while DOTween first completes the tween, setting
        /// its end value.
        /// </summary>
        public void Kill(bool complete = false) { killed = true; if (complete) onComplete?.Invoke(); }
        internal void Step(float dt)
        {
            if (!playing || killed) return;
            if (!ReferenceEquals(target, null) && target == null) { killed = true; return; }
            elapsed += dt;
            float t = duration <= 0 ? 1 : Math.Min(1, elapsed / duration);
            apply?.Invoke(t);
            if (t < 1) return;
            if (loops < 0 || --loops > 0) { elapsed = 0; return; }
            playing = false;
            if (autoKill) killed = true;
            onComplete?.Invoke();
        }
    }

    public class Tweener : Tween { }

    public static class TweenSettingsExtensions
    {
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
        /// <summary>
        /// The ease is ignored here, so every tween moves linearly; DOTween applies the chosen
        /// ease, with OutQuad as its default.
        /// </summary>
        public static T SetEase<T>(this T t, Ease ease) where T : Tween => t;
        public static T SetLoops<T>(this T t, int loops) where T : Tween { t.loops = loops; return t; }
        public static T SetAutoKill<T>(this T t, bool autoKill) where T : Tween { t.autoKill = autoKill; return t; }
        public static T Pause<T>(this T t) where T : Tween { t.playing = false; return t; }
        public static T Play<T>(this T t) where T : Tween { t.playing = true; return t; }
    }

    public static class ShortcutExtensions
    {
        static Tweener Move(Func<Vector3> get, Action<Vector3> set, Vector3 end, float duration, Transform target)
        {
            Vector3 start = default; bool begun = false;
            return DOTween.Add(new Tweener
            {
                duration = duration,
                target = target,
                apply = t =>
                {
                    if (!begun) { start = get(); begun = true; }
                    set(Vector3.Lerp(start, end, t));
                }
            });
        }
        /// <summary>
        /// snapping is ignored in this stub; in DOTween it rounds each value set to whole numbers.
        /// </summary>
        public static Tweener DOMove(this Transform target, Vector3 end, float duration, bool snapping = false) =>
            Move(() => target.position, v => target.position = v, end, duration, target);
        public static Tweener DOLocalMove(this Transform target, Vector3 end, float duration, bool snapping = false) =>
            Move(() => target.localPosition, v => target.localPosition = v, end, duration, target);
        public static Tweener DOScale(this Transform target, Vector3 end, float duration) =>
            Move(() => target.localScale, v => target.localScale = v, end, duration, target);
        public static Tweener DOLocalRotate(this Transform target, Vector3 end, float duration, RotateMode mode = RotateMode.Fast)
        {
            Vector3 start = target.localEulerAngles;
            // The mode is ignored and the rotation ends at start plus end; in DOTween,
            // RotateMode.Fast rotates to end itself by the shortest way.
            return DOTween.Add(new Tweener { duration = duration, target = target, apply = t => target.localEulerAngles = start + end * t });
        }
    }

    public static class DOTween
    {
        static readonly List<Tween> tweens = new List<Tween>();
        internal static Tweener Add(Tweener t) { tweens.Add(t); return t; }
        public static Tweener To(Core.DOGetter<float> getter, Core.DOSetter<float> setter, float endValue, float duration)
        {
            float start = getter();
            return Add(new Tweener { duration = duration, apply = t => setter(start + (endValue - start) * t) });
        }
        /// <summary>Advances every running tween by dt seconds; called once a frame by Engine.Tick.</summary>
        public static void Step(float dt)
        {
            foreach (var t in tweens.ToArray()) t.Step(dt);
            tweens.RemoveAll(t => t.killed);
        }
    }
}
