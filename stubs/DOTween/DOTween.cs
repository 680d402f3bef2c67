// Stand-in for DOTween (DG.Tweening): tweens the scripts start, played on the engine's frame loop in game time.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>
    /// This stub defines only three ease types, whereas DOTween defines many more, such as Linear
    /// and InOutSine.
    /// </summary>
    public enum Ease
    {
        InCubic,
        OutQuad,
        OutBack,
    }

    public abstract class Tween
    {
        internal Ease ease = Ease.OutQuad;
        internal TweenCallback onComplete;
    }

    // Takes its start value on its first update, then eases toward the end value over its duration;
    // killed without completing when its target is destroyed.
    public sealed class Tweener : Tween
    {
        private readonly Object target;
        private readonly float duration;
        private readonly Action startup;
        private readonly Action<float> apply;
        private float elapsed;
        private bool started;

        private Tweener(Object target, float duration, Action startup, Action<float> apply)
        {
            this.target = target;
            this.duration = duration;
            this.startup = startup;
            this.apply = apply;
        }

        internal static Tweener Play(Object target, float duration, Action startup, Action<float> apply)
        {
            Tweener tweener = new Tweener(target, duration, startup, apply);
            TweenRunner.Add(tweener);
            return tweener;
        }

        // Answers whether the tween goes on.
        internal bool Update(float deltaTime)
        {
            if (target == null)
            {
                return false;
            }
            if (!started)
            {
                started = true;
                startup();
            }
            elapsed += deltaTime;
            float t = duration > 0 ? Math.Min(1f, elapsed / duration) : 1f;
            apply(Evaluate(ease, t));
            if (t < 1f)
            {
                return true;
            }
            onComplete?.Invoke();
            return false;
        }

        private static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.InCubic:
                    return t * t * t;
                case Ease.OutQuad:
                    return 1 - (1 - t) * (1 - t);
                case Ease.OutBack:
                    const float s = 1.70158f;
                    t -= 1;
                    return t * t * ((s + 1) * t + s) + 1;
                default:
                    return t;
            }
        }
    }

    // Hidden object whose Update plays the tweens; made again when EngineHost.Reset destroyed it.
    internal sealed class TweenRunner : MonoBehaviour
    {
        private static TweenRunner instance;
        private readonly List<Tweener> tweens = new List<Tweener>();

        internal static void Add(Tweener tweener)
        {
            if (instance == null)
            {
                GameObject go = new GameObject("[DOTween]");
                DontDestroyOnLoad(go);
                instance = go.AddComponent<TweenRunner>();
            }
            instance.tweens.Add(tweener);
        }

        private void Update()
        {
            foreach (Tweener tweener in tweens.ToArray())
            {
                bool goesOn = false;
                try
                {
                    goesOn = tweener.Update(Time.deltaTime);
                }
                finally
                {
                    if (!goesOn)
                    {
                        tweens.Remove(tweener);
                    }
                }
            }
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

    public static class ShortcutExtensions
    {
        private static float Lerp(float from, float to, float t)
        {
            return from + (to - from) * t;
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            Vector3 from = default(Vector3);
            return Tweener.Play(target, duration, () => from = target.localScale,
                t => target.localScale = new Vector3(Lerp(from.x, endValue, t), Lerp(from.y, endValue, t), Lerp(from.z, endValue, t)));
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            float from = 0;
            return Tweener.Play(target, duration, () => from = target.localPosition.x, t =>
            {
                Vector3 position = target.localPosition;
                position.x = snapping ? (float)Math.Round(Lerp(from, endValue, t)) : Lerp(from, endValue, t);
                target.localPosition = position;
            });
        }

        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            float from = 0;
            return Tweener.Play(target, duration, () => from = target.color.a, t =>
            {
                Color color = target.color;
                color.a = Lerp(from, endValue, t);
                target.color = color;
            });
        }
    }
}
