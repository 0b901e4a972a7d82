// Replacement for DOTween (Demigiant), which cannot be had here: the tweens, sequences and settings that the game
// uses. Tweens advance in the Update of a DontDestroyOnLoad MonoBehaviour made on first use, by Time.deltaTime,
// or by Time.unscaledDeltaTime after SetUpdate(true). A tween whose callback or target throws is logged and killed.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>
    /// Only these three eases exist here; DOTween offers many more.
    /// </summary>
    public enum Ease
    {
        Linear,
        InOutQuad,
        OutQuad
    }

    public abstract class Tween
    {
        const float Epsilon = 1e-5f;
        internal float delay, elapsed;
        internal int loops = 1, completedLoops;
        internal bool isIndependentUpdate, killed, nested;
        internal Ease ease = Ease.OutQuad;
        internal TweenCallback onComplete;

        internal abstract float Duration { get; }

        internal abstract void Render(float position);

        internal virtual void Rewind() { }

        /// <summary>
        /// Kill takes no complete flag here, while DOTween's Kill(true) first moves the tween to
        /// its end and runs OnComplete.
        /// </summary>
        public void Kill() => killed = true;

        // Each cycle waits the delay, then plays; a cycle of no length plays at most once a frame.
        internal void Advance(float dt)
        {
            elapsed += dt;
            while (!killed && elapsed >= delay - Epsilon)
            {
                var position = Math.Max(0, elapsed - delay);
                var cycleDone = position >= Duration - Epsilon;
                Render(cycleDone ? Duration : position);
                if (!cycleDone || killed)
                    return;
                if (loops >= 0 && ++completedLoops >= loops)
                {
                    killed = true;
                    onComplete?.Invoke();
                    return;
                }
                elapsed -= delay + Duration;
                Rewind();
                if (delay + Duration <= Epsilon)
                    return;
            }
        }
    }

    public sealed class Tweener : Tween
    {
        readonly Action<float> setter;
        readonly float endValue, duration;
        Func<float> getter;
        float startValue;
        bool started;

        internal Tweener(Func<float> getter, Action<float> setter, float endValue, float duration)
        {
            this.getter = getter;
            this.setter = setter;
            this.endValue = endValue;
            this.duration = duration;
        }

        internal override float Duration => duration;

        public Tweener From(float fromValue)
        {
            setter(fromValue);
            getter = () => fromValue;
            return this;
        }

        internal override void Render(float position)
        {
            if (!started)
            {
                started = true;
                startValue = getter();
            }
            var p = duration > 0 ? position / duration : 1;
            p = ease == Ease.Linear ? p : ease == Ease.OutQuad ? p * (2 - p) : p < 0.5f ? 2 * p * p : 1 - 2 * (1 - p) * (1 - p);
            setter(startValue + (endValue - startValue) * p);
        }
    }

    public sealed class Sequence : Tween
    {
        readonly List<(float at, Tween tween, TweenCallback callback)> items = new List<(float, Tween, TweenCallback)>();
        float duration, lastAppendAt, lastPosition = -1;

        internal override float Duration => duration;

        public Sequence Append(Tween t)
        {
            lastAppendAt = duration;
            return Insert(duration, t);
        }

        public Sequence Join(Tween t) => Insert(lastAppendAt, t);

        public Sequence AppendCallback(TweenCallback callback)
        {
            items.Add((duration, null, callback));
            return this;
        }

        Sequence Insert(float at, Tween t)
        {
            t.nested = true;
            items.Add((at, t, null));
            duration = Math.Max(duration, at + t.Duration);
            return this;
        }

        internal override void Render(float position)
        {
            foreach (var (at, tween, callback) in items)
            {
                if (callback != null && lastPosition < at && at <= position)
                    callback();
                else if (tween != null && at <= position)
                    tween.Render(Math.Min(position - at, tween.Duration));
            }
            lastPosition = position;
        }

        internal override void Rewind() => lastPosition = -1;
    }

    public static class DOTween
    {
        static readonly List<Tween> tweens = new List<Tween>();
        static DOTweenComponent component;

        public static Sequence Sequence() => Add(new Sequence());

        internal static T Add<T>(T tween) where T : Tween
        {
            if (!component)
            {
                component = new GameObject("[DOTween]").AddComponent<DOTweenComponent>();
                UnityEngine.Object.DontDestroyOnLoad(component.gameObject);
            }
            tweens.Add(tween);
            return tween;
        }

        internal static void Update()
        {
            foreach (var tween in tweens.ToArray())
            {
                try
                {
                    if (!tween.killed && !tween.nested)
                        tween.Advance(tween.isIndependentUpdate ? Time.unscaledDeltaTime : Time.deltaTime);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    tween.killed = true;
                }
                if (tween.killed || tween.nested)
                    tweens.Remove(tween);
            }
        }

        internal static Tweener To(Func<float> getter, Action<float> setter, float endValue, float duration) =>
            Add(new Tweener(getter, setter, endValue, duration));
    }

    class DOTweenComponent : MonoBehaviour
    {
        void Update() => DOTween.Update();
    }

    public static class TweenSettingsExtensions
    {
        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.delay = delay;
            return t;
        }

        public static T SetLoops<T>(this T t, int loops) where T : Tween
        {
            t.loops = loops;
            return t;
        }

        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween
        {
            t.isIndependentUpdate = isIndependentUpdate;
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
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOFade(this Graphic target, float endValue, float duration) =>
            DOTween.To(() => target.color.a, a => target.color = new Color(target.color.r, target.color.g, target.color.b, a), endValue, duration);

        public static Tweener DOFade(this AudioSource target, float endValue, float duration) =>
            DOTween.To(() => target.volume, v => target.volume = v, endValue, duration);

        /// <summary>
        /// snapping is ignored here; DOTween rounds the values to whole numbers when it is true.
        /// </summary>
        public static Tweener DOValue(this Slider target, float endValue, float duration, bool snapping = false) =>
            DOTween.To(() => target.value, v => target.value = v, endValue, duration);

        /// <summary>
        /// snapping is ignored here, unlike DOTween, which rounds the position to whole numbers
        /// when it is true.
        /// </summary>
        public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration, bool snapping = false)
        {
            var start = Vector2.zero;
            return DOTween.To(() => { start = target.anchoredPosition; return 0; }, p => target.anchoredPosition = start + (endValue - start) * p, 1, duration);
        }
    }
}
