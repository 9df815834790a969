// Replacement for DOTween, not DOTween itself: real tweens of a transform's position and scale,
// advanced each frame by Time.deltaTime, with only the members that this project calls.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease
    {
        Linear,
        OutQuad,
        OutCirc,
    }

    public delegate void TweenCallback();

    /// <summary>
    /// Only SetEase and OnComplete can be set on these tweens; DOTween's own tweens also offer
    /// settings such as delays, loops and update type.
    /// </summary>
    public class Tween
    {
        internal Transform target;
        internal float duration;
        internal float elapsed;
        internal Ease ease = Ease.OutQuad;
        internal Action<float> apply;
        internal TweenCallback onComplete;

        public Tween SetEase(Ease ease)
        {
            this.ease = ease;
            return this;
        }

        public Tween OnComplete(TweenCallback action)
        {
            onComplete = action;
            return this;
        }

        /// <summary>Moves to the point k (0 to 1) of its way, eased; at 1 it stands exactly on the end.</summary>
        internal void Goto(float k)
        {
            // Only Linear, OutQuad and OutCirc exist here, while DOTween has many more eases.
            // OutQuad is the starting ease, as in DOTween's default.
            switch (ease)
            {
                case Ease.Linear:
                    break;
                case Ease.OutCirc:
                    k = (float)Math.Sqrt(1 - (k - 1) * (k - 1));
                    break;
                default:
                    k = 1 - (1 - k) * (1 - k);
                    break;
            }
            apply(k);
        }
    }

    /// <summary>The hidden object whose Update advances every tween.</summary>
    class TweenRunner : MonoBehaviour
    {
        internal static readonly List<Tween> tweens = new List<Tween>();
        static TweenRunner runner;

        internal static void Add(Tween tween)
        {
            if (runner == null)
            {
                tweens.Clear();
                // The runner is a plain new object, not kept across scene loads as DOTween's own
                // [DOTween] object is.
                runner = new GameObject("[DOTween]").AddComponent<TweenRunner>();
            }
            tweens.Add(tween);
        }

        void Update()
        {
            foreach (Tween t in tweens.ToArray())
            {
                if (!tweens.Contains(t))
                {
                    continue;
                }
                if (t.target == null)
                {
                    tweens.Remove(t);
                    continue;
                }
                t.elapsed += Time.deltaTime;
                if (t.elapsed < t.duration)
                {
                    t.Goto(t.elapsed / t.duration);
                    continue;
                }
                tweens.Remove(t);
                t.Goto(1);
                t.onComplete?.Invoke();
            }
        }
    }

    public static class ShortcutExtensions
    {
        static float Lerp(float from, float to, float k)
        {
            return k >= 1 ? to : from + (to - from) * k;
        }

        static Vector3 Lerp(Vector3 from, Vector3 to, float k)
        {
            return new Vector3(Lerp(from.x, to.x, k), Lerp(from.y, to.y, k), Lerp(from.z, to.z, k));
        }

        static Tween Start(Component target, float duration, Action<float> apply)
        {
            Tween tween = new Tween { target = target.transform, duration = duration, apply = apply };
            TweenRunner.Add(tween);
            return tween;
        }

        public static Tween DOMove(this Component target, Vector3 endValue, float duration)
        {
            Transform t = target.transform;
            Vector3 from = t.position;
            return Start(target, duration, k => t.position = Lerp(from, endValue, k));
        }

        public static Tween DOLocalMove(this Component target, Vector3 endValue, float duration)
        {
            Transform t = target.transform;
            Vector3 from = t.localPosition;
            return Start(target, duration, k => t.localPosition = Lerp(from, endValue, k));
        }

        public static Tween DOLocalMoveX(this Component target, float endValue, float duration)
        {
            Transform t = target.transform;
            float from = t.localPosition.x;
            return Start(target, duration, k => t.localPosition.x = Lerp(from, endValue, k));
        }

        public static Tween DOLocalMoveY(this Component target, float endValue, float duration)
        {
            Transform t = target.transform;
            float from = t.localPosition.y;
            return Start(target, duration, k => t.localPosition.y = Lerp(from, endValue, k));
        }

        public static Tween DOScale(this Component target, Vector3 endValue, float duration)
        {
            Transform t = target.transform;
            Vector3 from = t.localScale;
            return Start(target, duration, k => t.localScale = Lerp(from, endValue, k));
        }

        public static Tween DOScale(this Component target, float endValue, float duration)
        {
            return target.DOScale(Vector3.one * endValue, duration);
        }

        /// <summary>Stops the target's tweens; with complete, each first jumps to its end and completes.</summary>
        public static int DOKill(this Component target, bool complete = false)
        {
            List<Tween> killed = TweenRunner.tweens.FindAll(t => t.target == target.transform);
            foreach (Tween t in killed)
            {
                TweenRunner.tweens.Remove(t);
                if (complete)
                {
                    t.Goto(1);
                    t.onComplete?.Invoke();
                }
            }
            return killed.Count;
        }
    }
}
