// Stand-in for DOTween's shortcut and settings extension methods (DOMove, DOScale, DOPath, DOKill, SetEase, OnComplete).
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public enum PathType
    {
        CatmullRom,
    }

    public enum PathMode
    {
        Full3D,
    }

    public static class ShortcutExtensions
    {
        /// <summary>
        /// snapping is ignored in this stub; in DOTween, true rounds the tweened values to whole
        /// numbers.
        /// </summary>
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return DOTween.Add(new Tweener(target, duration, () =>
            {
                Vector3 start = target.position;
                return t => target.position = start + (endValue - start) * t;
            }));
        }

        // Only y moves; x and z stay wherever they are.
        public static Tweener DOMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            // snapping is ignored here too, unlike DOTween, which rounds y to whole numbers when
            // it is true.
            return DOTween.Add(new Tweener(target, duration, () =>
            {
                float start = target.position.y;
                return t =>
                {
                    Vector3 p = target.position;
                    p.y = start + (endValue - start) * t;
                    target.position = p;
                };
            }));
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.Add(new Tweener(target, duration, () =>
            {
                Vector3 start = target.localScale;
                return t => target.localScale = start + (endValue - start) * t;
            }));
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        // Moves from the current position through the waypoints at even speed along the legs; the game
        // only passes single waypoints, where a Catmull-Rom path is the straight leg.
        public static Tweener DOPath(this Transform target, Vector3[] path, float duration, PathType pathType, PathMode pathMode)
        {
            return DOTween.Add(new Tweener(target, duration, () =>
            {
                var points = new List<Vector3> { target.position };
                points.AddRange(path);
                float total = 0f;
                for (int i = 1; i < points.Count; i++) total += Vector3.Distance(points[i - 1], points[i]);
                return t =>
                {
                    float d = total * t;
                    for (int i = 1; i < points.Count; i++)
                    {
                        float leg = Vector3.Distance(points[i - 1], points[i]);
                        if (d <= leg || i == points.Count - 1)
                        {
                            target.position = leg > 0f ? points[i - 1] + (points[i] - points[i - 1]) * Mathf.Min(d / leg, 1f) : points[i];
                            return;
                        }
                        d -= leg;
                    }
                };
            }));
        }

        // Stops the tweens started on this target where they are, without completing them.
        public static int DOKill(this Component target)
        {
            return DOTween.Kill(target);
        }
    }

    public static class TweenSettingsExtensions
    {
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
    }
}
