// Stand-in for DOTween (DG.Tweening): tweens that really interpolate over the engine's frames (driven by a
// hidden DontDestroyOnLoad component), with eases, delays, loops, sequences and callbacks (onComplete fires
// when a tween ends). Written from the calls the game makes; called members only.
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);

    /// <summary>Updates every live tween once a frame.</summary>
    public sealed class DOTweenComponent : MonoBehaviour
    {
        void Update() { DOTween.Step(Time.deltaTime); }
    }
}

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public delegate void TweenCallback<in T>(T value);
    public enum LoopType { Restart, Yoyo, Incremental }
    public enum RotateMode { Fast, FastBeyond360, WorldAxisAdd, LocalAxisAdd }
    public enum Ease
    {
        Unset, Linear, InSine, OutSine, InOutSine, InQuad, OutQuad, InOutQuad, InCubic, OutCubic, InOutCubic, InQuart, OutQuart, InOutQuart,
        InQuint, OutQuint, InOutQuint, InExpo, OutExpo, InOutExpo, InCirc, OutCirc, InOutCirc, InElastic, OutElastic, InOutElastic,
        InBack, OutBack, InOutBack, InBounce, OutBounce, InOutBounce, Flash, InFlash, OutFlash, InOutFlash, INTERNAL_Zero, INTERNAL_Custom
    }

    public abstract class Tween
    {
        internal float Len, Delay, Pos, DelayElapsed;
        internal int Loops = 1, CompletedLoops;
        internal LoopType LoopKind = LoopType.Restart;
        internal Ease EaseKind = Ease.Unset;
        internal bool Started, Playing = true, Killed, Ended, AutoKill = true, IsFrom, Relative, InSequence;
        public object target;
        public object id;
        public string stringId;
        public float timeScale = 1;
        public TweenCallback onComplete, onUpdate, onKill, onStart, onPlay, onPause, onRewind;

        internal abstract void Setup();
        internal abstract void Apply(float eased, int loopIndex);

        internal void Seek(float time)
        {
            if (!Started) { Started = true; Setup(); onStart?.Invoke(); }
            float d = Len;
            int loop = d <= 0 ? 0 : (int)(time / d);
            float local = d <= 0 ? 1 : time - loop * d;
            if (Loops >= 0 && loop >= Loops) { loop = Loops - 1; local = d; }
            float t = d <= 0 ? 1 : local / d;
            if (LoopKind == LoopType.Yoyo && loop % 2 == 1) t = 1 - t;
            Apply(Eases.Evaluate(EaseKind, t), loop);
        }

        /// <summary>Advances by dt; returns true while the tween lives.</summary>
        internal bool Advance(float dt)
        {
            if (Killed) return false;
            if (target is UnityEngine.Object uo && uo == null) { Killed = true; return false; }
            if (!Playing || Ended) return true;
            if (DelayElapsed < Delay) { DelayElapsed += dt; if (DelayElapsed < Delay) return true; dt = DelayElapsed - Delay; }
            Pos += dt * timeScale;
            float total = Loops < 0 ? float.MaxValue : Len * Loops;
            if (Pos >= total) Pos = total;
            Seek(Pos);
            onUpdate?.Invoke();
            if (Pos >= total) { Finish(); }
            return !Killed;
        }

        internal void Finish()
        {
            Ended = true;
            onComplete?.Invoke();
            if (AutoKill && !InSequence) DoKill();
        }

        internal void DoKill()
        {
            if (Killed) return;
            Killed = true;
            onKill?.Invoke();
        }

        internal void Reset()
        {
            Pos = 0; DelayElapsed = 0; Ended = false; CompletedLoops = 0;
        }
    }

    public class Tweener : Tween
    {
        readonly Func<Action<float, int>> _setup;
        Action<float, int> _apply;
        internal Tweener(float duration, Func<Action<float, int>> setup) { Len = duration; _setup = setup; }
        internal override void Setup() { _apply = _setup(); }
        internal override void Apply(float eased, int loopIndex) { _apply?.Invoke(eased, loopIndex); }
    }

    public sealed class Sequence : Tween
    {
        internal readonly List<KeyValuePair<float, Tween>> Items = new List<KeyValuePair<float, Tween>>();
        internal readonly List<KeyValuePair<float, TweenCallback>> Callbacks = new List<KeyValuePair<float, TweenCallback>>();
        float _lastTime = -1, _lastAppend;
        internal Sequence() { Len = 0; }
        internal void Add(float at, Tween t)
        {
            t.InSequence = true;
            DOTween.Detach(t);
            Items.Add(new KeyValuePair<float, Tween>(at, t));
            _lastAppend = at;
            Len = Math.Max(Len, at + t.Delay + t.Len * Math.Max(1, t.Loops));
        }
        internal override void Setup() { }
        internal override void Apply(float eased, int loopIndex)
        {
            float time = eased * Len;
            foreach (var kv in Items)
            {
                var t = kv.Value;
                float local = time - kv.Key - t.Delay;
                if (local < 0) { if (t.Started) t.Seek(0); continue; }
                float total = t.Len * Math.Max(1, t.Loops);
                t.Seek(Math.Min(local, total));
                if (local >= total && !t.Ended) { t.Ended = true; t.onComplete?.Invoke(); }
            }
            foreach (var cb in Callbacks)
                if (cb.Key <= time && cb.Key > _lastTime) cb.Value?.Invoke();
            _lastTime = time;
            if (eased <= 0) _lastTime = -1;
        }
    }

    public static class DOTween
    {
        static readonly List<Tween> _tweens = new List<Tween>();
        static GameObject _host;
        public static Ease defaultEaseType = Ease.OutQuad;
        public static bool defaultAutoKill = true;

        internal static T Add<T>(T t) where T : Tween
        {
            if (_host == null)
            {
                _host = new GameObject("[DOTween]");
                UnityEngine.Object.DontDestroyOnLoad(_host);
                _host.AddComponent<DOTweenComponent>();
            }
            if (t.EaseKind == Ease.Unset) t.EaseKind = t is Sequence ? Ease.Linear : defaultEaseType;
            t.AutoKill = defaultAutoKill;
            _tweens.Add(t);
            return t;
        }
        internal static void Detach(Tween t) { _tweens.Remove(t); }
        internal static void Step(float dt)
        {
            foreach (var t in _tweens.ToArray())
            {
                bool live;
                // Safe mode: a tween whose target or callback throws is logged and killed; the others go on.
                try { live = t.Advance(dt); }
                catch (Exception e) { Debug.LogWarning("DOTween: a tween was killed by an error: " + e.Message); t.Killed = true; live = false; }
                if (!live) _tweens.Remove(t);
            }
        }

        static Tweener Make<T>(DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration, Func<T, T, float, T> lerp, Func<T, T, T> add)
        {
            Tweener tw = null;
            tw = new Tweener(duration, () =>
            {
                T start = getter(), end = endValue;
                if (tw.Relative) end = add(start, end);
                if (tw.IsFrom) { var s = start; start = end; end = s; }
                return (e, loop) =>
                {
                    T s0 = start, e0 = end;
                    if (tw.LoopKind == LoopType.Incremental && loop > 0)
                    {
                        for (int i = 0; i < loop; i++) { var d = lerp(start, end, 1); s0 = add(s0, Sub(d, start, lerp)); e0 = add(e0, Sub(d, start, lerp)); }
                    }
                    setter(lerp(s0, e0, e));
                };
            });
            return Add(tw);
        }
        static T Sub<T>(T a, T b, Func<T, T, float, T> lerp) { return lerp(b, a, 1); }

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return Make(getter, setter, endValue, duration, (a, b, t) => a + (b - a) * t, (a, b) => a + b);
        }
        public static Tweener To(DOGetter<Vector2> getter, DOSetter<Vector2> setter, Vector2 endValue, float duration)
        {
            return Make(getter, setter, endValue, duration, (a, b, t) => a + (b - a) * t, (a, b) => a + b);
        }
        public static Tweener To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            return Make(getter, setter, endValue, duration, (a, b, t) => a + (b - a) * t, (a, b) => a + b);
        }
        public static Tweener To(DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration)
        {
            return Make(getter, setter, endValue, duration, (a, b, t) => new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t), (a, b) => a + b);
        }
        public static Tweener To(DOGetter<Quaternion> getter, DOSetter<Quaternion> setter, Vector3 endValue, float duration)
        {
            return Make(() => getter().eulerAngles, v => setter(Quaternion.Euler(v)), endValue, duration, (a, b, t) => a + (b - a) * t, (a, b) => a + b);
        }
        public static Tweener ToAlpha(DOGetter<Color> getter, DOSetter<Color> setter, float endValue, float duration)
        {
            return To(() => getter().a, a => { var c = getter(); c.a = a; setter(c); }, endValue, duration);
        }

        public static Sequence Sequence() { return Add(new Sequence()); }

        static bool Matches(Tween t, object targetOrId) { return targetOrId != null && (Equals(t.target, targetOrId) || Equals(t.id, targetOrId) || (targetOrId is string s && t.stringId == s)); }
        public static int Kill(object targetOrId, bool complete = false)
        {
            int n = 0;
            foreach (var t in _tweens.ToArray())
                if (Matches(t, targetOrId)) { if (complete && !t.Ended) { t.Pos = t.Len * Math.Max(1, t.Loops); t.Seek(t.Pos); t.Finish(); } t.DoKill(); _tweens.Remove(t); n++; }
            return n;
        }
        public static bool IsTweening(object targetOrId) { return _tweens.Any(t => Matches(t, targetOrId) && !t.Killed && t.Playing && !t.Ended); }
        public static int KillAll(bool complete = false)
        {
            int n = _tweens.Count;
            foreach (var t in _tweens.ToArray()) { if (complete) t.Finish(); t.DoKill(); }
            _tweens.Clear();
            return n;
        }
        public static int Pause(object targetOrId) { int n = 0; foreach (var t in _tweens) if (Matches(t, targetOrId)) { t.Playing = false; n++; } return n; }
        public static int Play(object targetOrId) { int n = 0; foreach (var t in _tweens) if (Matches(t, targetOrId)) { t.Playing = true; n++; } return n; }
        /// <summary>
        /// The destroy argument is ignored here: only the tween list is emptied and the hidden
        /// [DOTween] host object stays alive, whereas DOTween.Clear(true) also destroys DOTween's
        /// own game object and resets its settings.
        /// </summary>
        public static void Clear(bool destroy = false) { _tweens.Clear(); }
    }

    static class Eases
    {
        const float Back = 1.70158f;
        public static float Evaluate(Ease e, float t)
        {
            const float pi = (float)Math.PI;
            switch (e)
            {
                case Ease.Linear: return t;
                case Ease.InSine: return 1 - (float)Math.Cos(t * pi / 2);
                case Ease.OutSine: return (float)Math.Sin(t * pi / 2);
                case Ease.InOutSine: return -((float)Math.Cos(pi * t) - 1) / 2;
                case Ease.InQuad: return t * t;
                case Ease.OutQuad: return 1 - (1 - t) * (1 - t);
                case Ease.InOutQuad: return t < 0.5f ? 2 * t * t : 1 - (float)Math.Pow(-2 * t + 2, 2) / 2;
                case Ease.InCubic: return t * t * t;
                case Ease.OutCubic: return 1 - (float)Math.Pow(1 - t, 3);
                case Ease.InOutCubic: return t < 0.5f ? 4 * t * t * t : 1 - (float)Math.Pow(-2 * t + 2, 3) / 2;
                case Ease.InQuart: return t * t * t * t;
                case Ease.OutQuart: return 1 - (float)Math.Pow(1 - t, 4);
                case Ease.InOutQuart: return t < 0.5f ? 8 * t * t * t * t : 1 - (float)Math.Pow(-2 * t + 2, 4) / 2;
                case Ease.InQuint: return t * t * t * t * t;
                case Ease.OutQuint: return 1 - (float)Math.Pow(1 - t, 5);
                case Ease.InOutQuint: return t < 0.5f ? 16 * t * t * t * t * t : 1 - (float)Math.Pow(-2 * t + 2, 5) / 2;
                case Ease.InExpo: return t == 0 ? 0 : (float)Math.Pow(2, 10 * t - 10);
                case Ease.OutExpo: return t == 1 ? 1 : 1 - (float)Math.Pow(2, -10 * t);
                case Ease.InOutExpo: return t == 0 ? 0 : t == 1 ? 1 : t < 0.5f ? (float)Math.Pow(2, 20 * t - 10) / 2 : (2 - (float)Math.Pow(2, -20 * t + 10)) / 2;
                case Ease.InCirc: return 1 - (float)Math.Sqrt(1 - t * t);
                case Ease.OutCirc: return (float)Math.Sqrt(1 - (t - 1) * (t - 1));
                case Ease.InOutCirc: return t < 0.5f ? (1 - (float)Math.Sqrt(1 - 4 * t * t)) / 2 : ((float)Math.Sqrt(1 - (float)Math.Pow(-2 * t + 2, 2)) + 1) / 2;
                case Ease.InBack: return (Back + 1) * t * t * t - Back * t * t;
                case Ease.OutBack: return 1 + (Back + 1) * (float)Math.Pow(t - 1, 3) + Back * (float)Math.Pow(t - 1, 2);
                case Ease.InOutBack:
                    {
                        const float c2 = Back * 1.525f;
                        return t < 0.5f ? (float)(Math.Pow(2 * t, 2) * ((c2 + 1) * 2 * t - c2)) / 2 : (float)(Math.Pow(2 * t - 2, 2) * ((c2 + 1) * (t * 2 - 2) + c2) + 2) / 2;
                    }
                case Ease.InElastic: return t == 0 || t == 1 ? t : -(float)(Math.Pow(2, 10 * t - 10) * Math.Sin((t * 10 - 10.75) * (2 * Math.PI / 3)));
                case Ease.OutElastic: return t == 0 || t == 1 ? t : (float)(Math.Pow(2, -10 * t) * Math.Sin((t * 10 - 0.75) * (2 * Math.PI / 3)) + 1);
                case Ease.InOutElastic: return t < 0.5f ? Evaluate(Ease.InElastic, t * 2) / 2 : 0.5f + Evaluate(Ease.OutElastic, t * 2 - 1) / 2;
                case Ease.InBounce: return 1 - Evaluate(Ease.OutBounce, 1 - t);
                case Ease.OutBounce:
                    {
                        const float n1 = 7.5625f, d1 = 2.75f;
                        if (t < 1 / d1) return n1 * t * t;
                        if (t < 2 / d1) { t -= 1.5f / d1; return n1 * t * t + 0.75f; }
                        if (t < 2.5 / d1) { t -= 2.25f / d1; return n1 * t * t + 0.9375f; }
                        t -= 2.625f / d1; return n1 * t * t + 0.984375f;
                    }
                case Ease.InOutBounce: return t < 0.5f ? (1 - Evaluate(Ease.OutBounce, 1 - 2 * t)) / 2 : (1 + Evaluate(Ease.OutBounce, 2 * t - 1)) / 2;
                case Ease.INTERNAL_Zero: return 1;
                // Flash, InFlash, OutFlash, InOutFlash and INTERNAL_Custom all fall through to
                // OutQuad here, whereas in DOTween the Flash eases flash back and forth over the
                // tween and a custom ease follows the curve or function it was given.
                default: return Evaluate(Ease.OutQuad, t);
            }
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.EaseKind = ease == Ease.Unset ? DOTween.defaultEaseType : ease; return t; }
        /// <summary>
        /// The overshoot argument is dropped here, so the Back eases always use the fixed 1.70158
        /// from Eases, whereas DOTween passes the overshoot (and, for Elastic, the amplitude) on to
        /// the ease.
        /// </summary>
        public static T SetEase<T>(this T t, Ease ease, float overshoot) where T : Tween { return t.SetEase(ease); }
        public static T SetLoops<T>(this T t, int loops) where T : Tween { t.Loops = loops == 0 ? 1 : loops; return t; }
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween { t.LoopKind = loopType; return t.SetLoops(loops); }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.Delay = delay; return t; }
        /// <summary>
        /// isIndependentUpdate is ignored here: every tween still advances by Time.deltaTime from
        /// DOTweenComponent.Update, so it slows or stops with Time.timeScale, unlike DOTween, where
        /// true makes the tween run on unscaled time.
        /// </summary>
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween { return t; }
        public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion) where T : Tween { t.AutoKill = autoKillOnCompletion; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween { t.onUpdate = action; return t; }
        public static Tweener From(this Tweener t) { t.IsFrom = true; return t; }

        public static Sequence Append(this Sequence s, Tween t) { s.Add(s.Len, t); return s; }
        public static Sequence AppendInterval(this Sequence s, float interval) { s.Len += interval; return s; }
    }

    public static class TweenExtensions
    {
        public static T Play<T>(this T t) where T : Tween { t.Playing = true; t.onPlay?.Invoke(); return t; }
        public static T Pause<T>(this T t) where T : Tween { t.Playing = false; t.onPause?.Invoke(); return t; }
        public static void Kill(this Tween t, bool complete = false)
        {
            if (t == null || t.Killed) return;
            if (complete && !t.Ended) t.Complete();
            t.DoKill();
            DOTween.Detach(t);
        }
        public static void Complete(this Tween t)
        {
            if (t.Killed || t.Ended) return;
            // An infinitely looping tween is turned into a single loop here and then sent to its
            // end, whereas DOTween's Complete has no effect on tweens with infinite loops.
            if (t.Loops < 0) t.Loops = 1;
            t.Pos = t.Len * t.Loops;
            t.Seek(t.Pos);
            t.Finish();
        }
        /// <summary>
        /// includeDelay is ignored here: Reset always clears DelayElapsed, so the delay is played
        /// again even when false is passed, whereas DOTween skips the delay when includeDelay is
        /// false.
        /// </summary>
        public static void Rewind(this Tween t, bool includeDelay = true)
        {
            if (t.Killed) return;
            t.Reset();
            if (t.Started) t.Seek(0);
            t.Playing = false;
            t.onRewind?.Invoke();
        }
    }

    /// <summary>Lets a coroutine wait for a tween to end.</summary>
    public sealed class WaitForTween : YieldInstruction
    {
        internal readonly Tween Tween;
        internal WaitForTween(Tween t) { Tween = t; }
    }
}
