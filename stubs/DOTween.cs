// Stand-in for the DOTween asset (DG.Tweening): tweens move their values frame by frame, run by one
// object kept across scenes. Only linear easing; loops of -1 repeat for ever, Yoyo runs back.
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

namespace DG.Tweening
{
    public enum Ease { Linear }
    public enum LoopType { Restart, Yoyo }
    public delegate void TweenCallback();

    public class Tween
    {
        internal float duration, delay, elapsed;
        internal int loops = 1;
        internal LoopType loopType;
        internal object target;
        internal bool killed;
        internal Func<Action<float>> begin;
        internal TweenCallback onComplete;
        Action<float> apply;

        /// <summary>Shows the tween at time t of one loop; the start value is taken the first time.</summary>
        internal virtual void Goto(float t)
        {
            apply ??= begin?.Invoke();
            apply?.Invoke(duration > 0 ? t / duration : 1);
        }

        /// <summary>Moves the tween on by dt; true once it has finished.</summary>
        internal bool Advance(float dt)
        {
            elapsed += dt;
            float t = elapsed - delay;
            if (t < 0) return false;
            int loop = duration > 0 ? (int)(t / duration) : int.MaxValue;
            bool over = loops >= 0 && loop >= loops;
            if (over) loop = Math.Max(loops - 1, 0);
            float local = over ? duration : t - loop * duration;
            if (loopType == LoopType.Yoyo && loop % 2 == 1) local = duration - local;
            Goto(local);
            if (over) onComplete?.Invoke();
            return over;
        }

        public Tween SetLoops(int loops, LoopType loopType = LoopType.Restart)
        {
            this.loops = loops;
            this.loopType = loopType;
            return this;
        }
        /// <summary>
        /// The ease argument is ignored, so every tween here runs linearly. In DOTween the chosen
        /// ease shapes the curve.
        /// </summary>
        public Tween SetEase(Ease ease) => this;
        public Tween SetDelay(float delay)
        {
            this.delay = delay;
            return this;
        }
    }

    public class Sequence : Tween
    {
        readonly List<Tween> parts = new List<Tween>();

        public Sequence Append(Tween t)
        {
            DOTween.Runner.tweens.Remove(t);
            parts.Add(t);
            duration += t.duration;
            return this;
        }

        /// <summary>
        /// Each part is driven straight from the sequence's time, so its own delay and loops are
        /// skipped here. In DOTween a nested tween's delay and loops count toward the sequence's
        /// timing.
        /// </summary>
        internal override void Goto(float t)
        {
            foreach (var p in parts)
            {
                if (t < 0) break;
                p.Goto(Math.Min(t, p.duration));
                t -= p.duration;
            }
        }
    }

    class TweenRunner : MonoBehaviour
    {
        internal List<Tween> tweens = new List<Tween>();

        void Update()
        {
            foreach (var t in tweens.ToArray())
                if (t.killed || t.target is Object { destroyed: true } || t.Advance(Time.deltaTime)) tweens.Remove(t);
        }
    }

    public static class DOTween
    {
        static TweenRunner runner;
        internal static TweenRunner Runner
        {
            get
            {
                if (runner == null)
                {
                    var go = new GameObject("[DOTween]");
                    Object.DontDestroyOnLoad(go);
                    runner = go.AddComponent<TweenRunner>();
                }
                return runner;
            }
        }

        internal static T Play<T>(T t) where T : Tween
        {
            Runner.tweens.Add(t);
            return t;
        }
        internal static Tween To(object target, float duration, Func<Action<float>> begin) =>
            Play(new Tween { target = target, duration = duration, begin = begin });
        public static Sequence Sequence() => Play(new Sequence());
    }

    public static class DOVirtual
    {
        public static Tween DelayedCall(float delay, TweenCallback callback)
        {
            var t = DOTween.To(null, delay, null);
            t.onComplete = callback;
            return t;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tween DOColor(this Material target, Color endValue, float duration) =>
            DOTween.To(target, duration, () => { var from = target.color; return p => target.color = Color.Lerp(from, endValue, p); });
        public static Tween DOColor(this Light target, Color endValue, float duration) =>
            DOTween.To(target, duration, () => { var from = target.color; return p => target.color = Color.Lerp(from, endValue, p); });
        public static Tween DOAnchorPos(this RectTransform target, Vector2 endValue, float duration) =>
            DOTween.To(target, duration, () => { Vector3 from = target.anchoredPosition; return p => target.anchoredPosition = Vector3.Lerp(from, endValue, p); });
        public static Tween DOScale(this Transform target, Vector3 endValue, float duration) =>
            DOTween.To(target, duration, () => { var from = target.localScale; return p => target.localScale = Vector3.Lerp(from, endValue, p); });
        /// <summary>The scale swings round its start value, fading out, and ends where it began.</summary>
        public static Tween DOShakeScale(this Transform target, float duration, float strength, int vibrato) =>
            DOTween.To(target, duration, () =>
            {
                var from = target.localScale;
                // This is a fixed, even sine on all three axes at once. DOTween's shake gives each
                // axis a random direction.
                return p => target.localScale = from + Vector3.one * (strength * (1 - p) * MathF.Sin(p * vibrato * MathF.PI));
            });
        public static void DOKill(this Transform target)
        {
            foreach (var t in DOTween.Runner.tweens)
                if (t.target == (object)target) t.killed = true;
        }
    }
}
