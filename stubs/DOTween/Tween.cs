// Stand-in for DOTween (not the real library): tweens, their settings, eases and the per-frame runner.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum LoopType { Restart, Yoyo, Incremental }

    /// <summary>
    /// Unlike DOTween's Ease enum, this stub has none of the Flash eases.
    /// </summary>
    public enum Ease
    {
        Unset, Linear, InSine, OutSine, InOutSine, InQuad, OutQuad, InOutQuad, InCubic, OutCubic, InOutCubic,
        InQuart, OutQuart, InOutQuart, InQuint, OutQuint, InOutQuint, InExpo, OutExpo, InOutExpo,
        InCirc, OutCirc, InOutCirc, InElastic, OutElastic, InOutElastic, InBack, OutBack, InOutBack,
        InBounce, OutBounce, InOutBounce
    }

    /// <summary>
    /// A running tween. Values are handled as float arrays: getter/setter convert to the target's
    /// type. The start value is read when the delay has passed; the change is end - start, or the
    /// end value itself when relative.
    /// </summary>
    public abstract class Tween
    {
        internal object target;
        internal float duration, delay, elapsed;
        internal int loops = 1, completedLoops;
        internal LoopType loopType = LoopType.Restart;
        internal bool independentUpdate, relative, started, killed, wrapAngles;
        internal Ease ease = Ease.OutQuad;
        internal AnimationCurve easeCurve;
        internal TweenCallback onComplete;
        internal Func<float[]> getter;
        internal Action<float[]> setter;
        internal float[] endValue, startValue, change;

        /// <summary>Advances by dt; returns false once the tween is finished or dropped.</summary>
        internal bool Tick(float dt)
        {
            if (killed) return false;
            var unityTarget = target as UnityEngine.Object;
            if (!ReferenceEquals(unityTarget, null) && unityTarget == null) return false;
            if (delay > 0)
            {
                delay -= dt;
                if (delay > 0) return true;
                dt = -delay;
                delay = 0;
            }
            if (!started) Begin();
            elapsed += dt;
            if (duration <= 0) { Complete(); return false; }
            while (elapsed >= duration)
            {
                completedLoops++;
                elapsed -= duration;
                if (loops >= 0 && completedLoops >= loops) { Complete(); return false; }
            }
            Apply(elapsed / duration, completedLoops);
            return true;
        }

        void Begin()
        {
            started = true;
            if (getter == null) return;
            startValue = getter();
            change = new float[startValue.Length];
            for (int i = 0; i < change.Length; i++)
            {
                change[i] = relative ? endValue[i] : endValue[i] - startValue[i];
                if (wrapAngles && !relative) change[i] = Mathf.Repeat(change[i] + 180f, 360f) - 180f;
            }
        }

        void Apply(float t, int loopIndex)
        {
            if (setter == null) return;
            if (loopType == LoopType.Yoyo && loopIndex % 2 == 1) t = 1 - t;
            float e = easeCurve != null ? easeCurve.Evaluate(t) : EaseMath.Evaluate(ease, t);
            float offset = loopType == LoopType.Incremental ? loopIndex : 0;
            var v = new float[startValue.Length];
            for (int i = 0; i < v.Length; i++) v[i] = startValue[i] + change[i] * (offset + e);
            setter(v);
        }

        /// <summary>Jumps to the end of the last loop and fires OnComplete.</summary>
        internal void Complete()
        {
            if (killed) return;
            if (!started) Begin();
            int last = loops < 0 ? 0 : Math.Max(loops, 1) - 1;
            Apply(1, last);
            killed = true;
            onComplete?.Invoke();
        }
    }

    public class Tweener : Tween
    {
        public Tweener SetDelay(float delay) { this.delay = delay; return this; }

        /// <summary>loops -1 repeats forever; 0 counts as 1.</summary>
        public Tweener SetLoops(int loops, LoopType loopType = LoopType.Restart)
        {
            this.loops = loops == 0 ? 1 : loops;
            this.loopType = loopType;
            return this;
        }

        /// <summary>true: runs on unscaled time.</summary>
        public Tweener SetUpdate(bool isIndependentUpdate) { independentUpdate = isIndependentUpdate; return this; }
        public Tweener SetRelative(bool isRelative = true) { relative = isRelative; return this; }
        public Tweener SetEase(Ease ease) { this.ease = ease; easeCurve = null; return this; }
        public Tweener SetEase(AnimationCurve curve) { easeCurve = curve; return this; }
        public Tweener OnComplete(TweenCallback action) { onComplete = action; return this; }
    }

    /// <summary>Keeps the live tweens and ticks them from a hidden runner object.</summary>
    public static class TweenManager
    {
        static readonly List<Tween> tweens = new List<Tween>();
        static TweenRunner runner;

        internal static Tweener Add(Tweener tween)
        {
            if (runner == null)
            {
                tweens.Clear();
                var go = new GameObject("[DOTween]");
                UnityEngine.Object.DontDestroyOnLoad(go);
                runner = go.AddComponent<TweenRunner>();
            }
            tweens.Add(tween);
            return tween;
        }

        internal static void Update(TweenRunner from)
        {
            if (from != runner) return;
            foreach (var t in tweens.ToArray())
            {
                if (!t.Tick(t.independentUpdate ? Time.unscaledDeltaTime : Time.deltaTime)) tweens.Remove(t);
            }
        }

        internal static int Kill(object target, bool complete)
        {
            int n = 0;
            foreach (var t in tweens.ToArray())
            {
                if (t.killed || !ReferenceEquals(t.target, target)) continue;
                if (complete) t.Complete();
                t.killed = true;
                tweens.Remove(t);
                n++;
            }
            return n;
        }
    }

    public class TweenRunner : MonoBehaviour
    {
        void Update() { TweenManager.Update(this); }
    }

    public static class DOVirtual
    {
        /// <summary>
        /// Calls back after delay seconds. When the callback belongs to an engine object that has
        /// been destroyed by then, the call is dropped.
        /// </summary>
        public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true)
        {
            // Unlike this stub, DOTween's DelayedCall is not tied to the callback's object, so it
            // still calls back after that object is destroyed.
            return TweenManager.Add(new Tweener { target = callback?.Target as UnityEngine.Object, duration = delay, independentUpdate = ignoreTimeScale, onComplete = callback });
        }
    }

    /// <summary>Ease functions: each family's "in" curve; out and in-out are mirrored from it.</summary>
    static class EaseMath
    {
        internal static float Evaluate(Ease ease, float t)
        {
            if (ease == Ease.Linear) return t;
            if (ease == Ease.Unset) ease = Ease.OutQuad;
            int family = ((int)ease - 2) / 3, kind = ((int)ease - 2) % 3;
            if (kind == 0) return In(family, t);
            if (kind == 1) return 1 - In(family, 1 - t);
            return t < 0.5f ? In(family, 2 * t) / 2 : 1 - In(family, 2 - 2 * t) / 2;
        }

        static float In(int family, float t)
        {
            switch (family)
            {
                case 0: return 1 - Mathf.Cos(t * Mathf.PI / 2);
                case 1: return t * t;
                case 2: return t * t * t;
                case 3: return t * t * t * t;
                case 4: return t * t * t * t * t;
                case 5: return t <= 0 ? 0 : Mathf.Pow(2, 10 * (t - 1));
                case 6: return 1 - Mathf.Sqrt(1 - t * t);
                case 7:
                    if (t <= 0 || t >= 1) return t <= 0 ? 0 : 1;
                    return -Mathf.Pow(2, 10 * (t - 1)) * Mathf.Sin((t - 1.075f) * 2 * Mathf.PI / 0.3f);
                case 8: return t * t * (2.70158f * t - 1.70158f);
                default: return 1 - OutBounce(1 - t);
            }
        }

        static float OutBounce(float t)
        {
            if (t < 1 / 2.75f) return 7.5625f * t * t;
            if (t < 2 / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
            if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
            t -= 2.625f / 2.75f;
            return 7.5625f * t * t + 0.984375f;
        }
    }
}
