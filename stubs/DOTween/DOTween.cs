// Stand-in for DOTween (DG.Tweening; not DOTween itself): tweens and sequences that move their
// targets over the engine stand-in's scaled game clock, stepped once a frame after Update.
using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease { Linear, InCubic, OutCubic, InExpo, OutExpo }

    public abstract class Tween
    {
        internal object target;
        internal float duration, elapsed;
        /// <summary>
        /// Tweeners here start with OutCubic; DOTween's own default ease is OutQuad.
        /// </summary>
        internal Ease ease = Ease.OutCubic;
        internal TweenCallback onComplete;
        internal bool isComplete, isKilled;

        // Moves to the local time t (0..duration); sequences fire their callbacks on the way.
        internal abstract void goTo(float t, bool withCallbacks);

        internal void complete(bool withCallbacks)
        {
            if (isComplete || isKilled) return;
            goTo(duration, withCallbacks);
            isComplete = true;
            DOTween.active.Remove(this);
            if (onComplete != null) onComplete();
        }
    }

    public sealed class Tweener : Tween
    {
        readonly Func<Action<float>> startup;
        Action<float> apply;

        internal Tweener(object target, float duration, Func<Action<float>> startup)
        {
            this.target = target; this.duration = duration; this.startup = startup;
        }

        internal override void goTo(float t, bool withCallbacks)
        {
            if (apply == null) apply = startup();
            elapsed = t;
            apply(duration <= 0 ? 1f : DOTween.evaluate(ease, Mathf.Clamp01(t / duration)));
        }
    }

    public sealed class Sequence : Tween
    {
        sealed class Item { public float at; public Tween tween; public TweenCallback callback; public bool called; }
        readonly List<Item> items = new List<Item>();
        float lastStart;

        internal Sequence() { ease = Ease.Linear; }

        internal Sequence add(Tween tween, float at)
        {
            DOTween.active.Remove(tween);
            items.Add(new Item { at = at, tween = tween });
            duration = Math.Max(duration, at + tween.duration);
            return this;
        }

        public Sequence Append(Tween t) { lastStart = duration; return add(t, duration); }
        public Sequence Join(Tween t) { return add(t, lastStart); }
        public Sequence AppendInterval(float interval) { duration += interval; return this; }
        public Sequence AppendCallback(TweenCallback callback)
        {
            items.Add(new Item { at = duration, callback = callback });
            return this;
        }

        internal override void goTo(float t, bool withCallbacks)
        {
            elapsed = t;
            foreach (var item in items.ToList())
            {
                if (t < item.at) continue;
                if (item.tween != null) item.tween.goTo(Math.Min(t - item.at, item.tween.duration), withCallbacks);
                else if (!item.called) { item.called = true; if (withCallbacks) item.callback(); }
            }
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> active = new List<Tween>();

        /// <summary>
        /// Init does nothing in this stub, while DOTween's Init sets up its engine and settings.
        /// </summary>
        public static void Init() { }
        public static Sequence Sequence() { var s = new Sequence(); active.Add(s); return s; }

        internal static void clear() { active.Clear(); }

        internal static Tweener to(object target, float duration, Func<Action<float>> startup)
        {
            var t = new Tweener(target, duration, startup);
            active.Add(t);
            return t;
        }

        internal static void step(float dt)
        {
            foreach (var t in active.ToList())
            {
                if (t.isKilled || t.isComplete) continue;
                float next = t.elapsed + dt;
                if (next >= t.duration) t.complete(true);
                else t.goTo(next, true);
            }
        }

        internal static float evaluate(Ease ease, float p)
        {
            switch (ease)
            {
                case Ease.InCubic: return p * p * p;
                case Ease.OutCubic: return 1 - Mathf.Pow(1 - p, 3);
                case Ease.InExpo: return p == 0 ? 0 : Mathf.Pow(2, 10 * p - 10);
                case Ease.OutExpo: return p == 1 ? 1 : 1 - Mathf.Pow(2, -10 * p);
                default: return p;
            }
        }
    }

    /// <summary> The settings and controls; each does nothing on a null tween. </summary>
    public static class TweenExtensions
    {
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { if (t != null) t.onComplete = action; return t; }
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { if (t != null) t.ease = ease; return t; }
        /// <summary>
        /// Play only returns the tween. Tweens in this stub run from creation and cannot be paused,
        /// while DOTween's Play resumes a paused tween.
        /// </summary>
        public static T Play<T>(this T t) where T : Tween { return t; }
        public static void Complete(this Tween t) { Complete(t, false); }
        public static void Complete(this Tween t, bool withCallbacks) { if (t != null) t.complete(withCallbacks); }

        public static void Kill(this Tween t, bool complete = false)
        {
            if (t == null) return;
            if (complete) t.complete(true);
            t.isKilled = true;
            DOTween.active.Remove(t);
        }
    }

    /// <summary> The shortcuts: each starts from its target's state when the tween starts. </summary>
    public static class ShortcutExtensions
    {
        static Tweener vector(object target, float duration, Func<Vector3> get, Action<Vector3> set, Func<Vector3, Vector3> end)
        {
            return DOTween.to(target, duration, () => { var from = get(); var to = end(from); return p => set(Vector3.Lerp(from, to, p)); });
        }

        static Tweener fade(object target, float duration, Func<float> get, Action<float> set, float endValue)
        {
            return DOTween.to(target, duration, () => { float from = get(); return p => set(from + (endValue - from) * p); });
        }

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return fade(target, duration, () => target.alpha, a => target.alpha = a, endValue);
        }

        public static Tweener DOFade(this AudioSource target, float endValue, float duration)
        {
            return fade(target, duration, () => target.volume, v => target.volume = v, endValue);
        }

        public static Tweener DOFade(this TextMeshProUGUI target, float endValue, float duration)
        {
            return fade(target, duration, () => target.color.a, a => target.color = new Color(target.color.r, target.color.g, target.color.b, a), endValue);
        }

        public static Tweener DOValue(this Slider target, float endValue, float duration)
        {
            return fade(target, duration, () => target.value, v => target.value = v, endValue);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return vector(target, duration, () => target.localScale, v => target.localScale = v, _ => endValue);
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            return vector(target, duration, () => target.localPosition, v => target.localPosition = v, _ => endValue);
        }

        public static Tweener DOLocalJump(this Transform target, Vector3 endValue, float jumpPower, int numJumps, float duration)
        {
            return DOTween.to(target, duration, () =>
            {
                var from = target.localPosition;
                return p => target.localPosition = Vector3.Lerp(from, endValue, p) + Vector3.up * jumpPower * Math.Abs(Mathf.Sin(p * numJumps * Mathf.PI));
            });
        }

        /// <summary> Shakes around the start and ends where it started. </summary>
        public static Tweener DOShakePosition(this Transform target, float duration, float strength, int vibrato)
        {
            // The vibrato argument is ignored; the offset is random within a circle and shrinks
            // toward zero, while DOTween uses vibrato to set how many shakes happen.
            return DOTween.to(target, duration, () =>
            {
                var from = target.localPosition;
                return p => target.localPosition = p >= 1 ? from : from + (Vector3)UnityEngine.Random.insideUnitCircle * strength * (1 - p);
            });
        }

        /// <summary> Punches the scale and ends at the scale it started from. </summary>
        public static Tweener DOPunchScale(this Transform target, Vector3 punch, float duration, int vibrato, float elasticity)
        {
            // The elasticity argument is ignored, so the scale swings evenly on both sides, while
            // DOTween uses elasticity to set how far it goes back past the start.
            return DOTween.to(target, duration, () =>
            {
                var from = target.localScale;
                return p => target.localScale = from + punch * (Mathf.Sin(p * Mathf.PI * (vibrato + 1)) * (1 - p));
            });
        }

        /// <summary> Completes every running tween on this target; returns how many. </summary>
        public static int DOComplete(this Component target)
        {
            var running = DOTween.active.Where(t => ReferenceEquals(t.target, target)).ToList();
            foreach (var t in running) t.complete(true);
            return running.Count;
        }
    }
}
