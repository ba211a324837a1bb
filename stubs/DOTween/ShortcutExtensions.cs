// Stand-in for DOTween (not the real library): the DO… shortcut extensions on engine components.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        static Tweener To(object target, float duration, Func<float[]> getter, Action<float[]> setter, float[] endValue, bool wrapAngles = false)
        {
            return TweenManager.Add(new Tweener { target = target, duration = duration, getter = getter, setter = setter, endValue = endValue, wrapAngles = wrapAngles });
        }

        static float[] ToArray(Vector3 v) { return new[] { v.x, v.y, v.z }; }
        static float[] ToArray(Vector2 v) { return new[] { v.x, v.y }; }
        static float[] ToArray(Color c) { return new[] { c.r, c.g, c.b, c.a }; }
        static Vector3 ToVector3(float[] a) { return new Vector3(a[0], a[1], a[2]); }
        static Color ToColor(float[] a) { return new Color(a[0], a[1], a[2], a[3]); }

        /// <summary>
        /// Unlike DOTween's DOMove, this stub has no snapping argument, so values are never
        /// rounded.
        /// </summary>
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return To(target, duration, () => ToArray(target.position), a => target.position = ToVector3(a), ToArray(endValue));
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            return To(target, duration, () => ToArray(target.localPosition), a => target.localPosition = ToVector3(a), ToArray(endValue));
        }

        /// <summary>Euler-angle tweens; an absolute target is reached the short way round.</summary>
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration)
        {
            // Unlike DOTween's DORotate, this stub has no RotateMode argument; it always behaves
            // like DOTween's default Fast mode.
            return To(target, duration, () => ToArray(target.eulerAngles), a => target.eulerAngles = ToVector3(a), ToArray(endValue), true);
        }

        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration)
        {
            return To(target, duration, () => ToArray(target.localEulerAngles), a => target.localEulerAngles = ToVector3(a), ToArray(endValue), true);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return To(target, duration, () => ToArray(target.localScale), a => target.localScale = ToVector3(a), ToArray(endValue));
        }

        public static Tweener DOAnchorPos3D(this RectTransform target, Vector3 endValue, float duration)
        {
            return To(target, duration, () => ToArray(target.anchoredPosition3D), a => target.anchoredPosition3D = ToVector3(a), ToArray(endValue));
        }

        public static Tweener DOSizeDelta(this RectTransform target, Vector2 endValue, float duration)
        {
            return To(target, duration, () => ToArray(target.sizeDelta), a => target.sizeDelta = new Vector2(a[0], a[1]), ToArray(endValue));
        }

        public static Tweener DOColor(this Graphic target, Color endValue, float duration)
        {
            return To(target, duration, () => ToArray(target.color), a => target.color = ToColor(a), ToArray(endValue));
        }

        public static Tweener DOColor(this SpriteRenderer target, Color endValue, float duration)
        {
            return To(target, duration, () => ToArray(target.color), a => target.color = ToColor(a), ToArray(endValue));
        }

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return To(target, duration, () => new[] { target.alpha }, a => target.alpha = a[0], new[] { endValue });
        }

        /// <summary>Stops the target's tweens; with complete they first jump to their end.</summary>
        public static int DOKill(this Component target, bool complete = false)
        {
            return TweenManager.Kill(target, complete);
        }
    }
}
