// Stand-in for DOTween (DG.Tweening): a small working tween engine driven by the engine stand-in's frame loop.
// Only what the game's scripts call is here. A tween targets the component it was made on, takes its
// start values on its first update (or when completed/restarted before that), and is advanced once per
// frame by DOTween.Update, which the engine stand-in calls after the behaviours' Update.
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>Unset means the default ease, OutQuad.</summary>
    public enum Ease { Unset, Linear, OutQuad }
    public enum LoopType { Restart, Yoyo }
    /// <summary>Fast takes the shortest way per euler axis; FastBeyond360 goes the literal difference.</summary>
    public enum RotateMode { Fast, FastBeyond360 }
    /// <summary>Character set used by DOText to fill the not yet revealed part; Custom uses scrambleChars.</summary>
    public enum ScrambleMode { None, All, Uppercase, Lowercase, Numerals, Custom }

    public abstract class Tween
    {
        internal UnityEngine.Object target;
        internal float duration;
        internal int loops = 1;                 // -1 = forever
        internal LoopType loopType = LoopType.Restart;
        internal Ease ease = Ease.OutQuad;
        internal bool autoKill = true;
        internal bool isPlaying = true;
        internal bool active = true;            // false once killed
        internal bool started;                  // start values captured
        internal bool isComplete;
        internal float elapsed;                 // total time played, all loops
        internal TweenCallback onComplete;

        /// <summary>Captures the start values from the target.</summary>
        protected abstract void Startup();
        /// <summary>Sets the target to start + (end - start) * easedFraction.</summary>
        protected abstract void Apply(float easedFraction);

        void EnsureStarted() { if (!started) { started = true; Startup(); } }

        static float Evaluate(Ease e, float f) => e == Ease.Linear ? f : f * (2f - f);

        /// <summary>Applies the value at total time <paramref name="time"/> (loops and Yoyo included).</summary>
        void Goto(float time)
        {
            int loop; float frac;
            if (duration <= 0f) { loop = loops > 0 ? loops - 1 : 0; frac = 1f; }
            else if (loops != -1 && time >= duration * loops) { loop = loops - 1; frac = 1f; }
            else
            {
                loop = (int)Math.Floor(time / duration);
                frac = (time - loop * duration) / duration;
                if (frac > 1f) frac = 1f;
            }
            if (loopType == LoopType.Yoyo && (loop & 1) == 1) frac = 1f - frac;
            Apply(Evaluate(ease, frac));
        }

        internal void Advance(float dt)
        {
            EnsureStarted();
            elapsed += dt;
            if (loops == -1)
            {
                if (duration > 0f) elapsed %= 2f * duration;   // keeps the Yoyo parity, bounds the float
                Goto(elapsed);
            }
            else if (elapsed >= duration * loops) Finish();
            else Goto(elapsed);
        }

        /// <summary>Jumps to the end values; no effect on infinite or already complete tweens.</summary>
        internal bool Complete()
        {
            if (!active || loops == -1 || isComplete) return false;
            EnsureStarted();
            Finish();
            return true;
        }

        void Finish()
        {
            elapsed = duration * loops;
            Goto(elapsed);
            isComplete = true;
            isPlaying = false;
            onComplete?.Invoke();
            if (autoKill) Kill();
        }

        internal void Restart()
        {
            EnsureStarted();
            elapsed = 0f;
            isComplete = false;
            Goto(0f);
            isPlaying = true;
        }

        internal void Kill()
        {
            if (!active) return;
            active = false;
            DOTween.tweens.Remove(this);
        }
    }

    /// <summary>A tween of one value of one target, built from a startup function that captures the
    /// start values and returns the setter taking the eased fraction.</summary>
    public class Tweener : Tween
    {
        readonly Func<Action<float>> startup;
        Action<float> setter;

        internal Tweener(UnityEngine.Object target, float duration, Func<Action<float>> startup)
        {
            this.target = target;
            this.duration = duration;
            this.startup = startup;
            DOTween.tweens.Add(this);
        }

        protected override void Startup() { setter = startup(); }
        protected override void Apply(float easedFraction) { setter(easedFraction); }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> tweens = new List<Tween>();

        /// <summary>Advances every playing tween by <paramref name="deltaTime"/>; called once per frame by the engine.</summary>
        internal static void Update(float deltaTime)
        {
            foreach (Tween t in tweens.ToArray())   // callbacks may add or kill tweens
            {
                if (!t.active) continue;
                if (t.target == null) { t.Kill(); continue; }   // destroyed target: killed silently (safe mode)
                if (!t.isPlaying || t.isComplete) continue;
                t.Advance(deltaTime);
            }
        }

        /// <summary>Drops every tween (world reset).</summary>
        internal static void Clear()
        {
            foreach (Tween t in tweens) t.active = false;
            tweens.Clear();
        }

        internal static int ForTarget(object target, Func<Tween, bool> action)
        {
            int count = 0;
            foreach (Tween t in tweens.ToArray())
                if (t.active && ReferenceEquals(t.target, target) && action(t)) count++;
            return count;
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            if (t != null && t.active) t.ease = ease == Ease.Unset ? Ease.OutQuad : ease;
            return t;
        }

        /// <summary>loops -1 = forever; 0 counts as 1.</summary>
        public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween
        {
            if (t == null || !t.active) return t;
            t.loops = loops < -1 ? -1 : loops == 0 ? 1 : loops;
            t.loopType = loopType;
            return t;
        }

        public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion = true) where T : Tween
        {
            if (t != null && t.active) t.autoKill = autoKillOnCompletion;
            return t;
        }

        /// <summary>Replaces the completion callback.</summary>
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t != null && t.active) t.onComplete = action;
            return t;
        }

        public static T Pause<T>(this T t) where T : Tween
        {
            if (t != null && t.active) t.isPlaying = false;
            return t;
        }
    }

    public static class ShortcutExtensions
    {
        static float L(float a, float b, float f) => a + (b - a) * f;
        static float S(float v, bool snapping) => snapping ? MathF.Round(v) : v;
        static Vector2 V2(Vector2 a, Vector2 b, float f, bool sn) => new Vector2(S(L(a.x, b.x, f), sn), S(L(a.y, b.y, f), sn));
        static Vector3 V3(Vector3 a, Vector3 b, float f, bool sn) =>
            new Vector3(S(L(a.x, b.x, f), sn), S(L(a.y, b.y, f), sn), S(L(a.z, b.z, f), sn));

        // ---- Graphic (Image, RawImage, Text) ----

        public static Tweener DOFade(this Graphic target, float endValue, float duration) =>
            new Tweener(target, duration, () =>
            {
                float start = target.color.a;
                return f => { Color c = target.color; c.a = L(start, endValue, f); target.color = c; };
            });

        public static Tweener DOColor(this Graphic target, Color endValue, float duration) =>
            new Tweener(target, duration, () =>
            {
                Color s = target.color;
                return f => target.color = new Color(L(s.r, endValue.r, f), L(s.g, endValue.g, f), L(s.b, endValue.b, f), L(s.a, endValue.a, f));
            });

        // ---- Text ----

        static readonly System.Random random = new System.Random(1);
        const string Upper = "ABCDEFGHIJKLMNOPQRSTUVWXYZ", Lower = "abcdefghijklmnopqrstuvwxyz", Digits = "0123456789";

        /// <summary>Reveals <paramref name="endValue"/> character by character; the rest is scrambled
        /// characters up to the end length, or (no scramble) the rest of the start text if longer.</summary>
        public static Tweener DOText(this Text target, string endValue, float duration, bool richTextEnabled = true,
            ScrambleMode scrambleMode = ScrambleMode.None, string scrambleChars = null)
        {
            string end = endValue ?? string.Empty;
            string chars = scrambleMode == ScrambleMode.None ? null
                : !string.IsNullOrEmpty(scrambleChars) ? scrambleChars
                : scrambleMode == ScrambleMode.Uppercase ? Upper
                : scrambleMode == ScrambleMode.Lowercase ? Lower
                : scrambleMode == ScrambleMode.Numerals ? Digits
                : Upper + Lower + Digits;
            return new Tweener(target, duration, () =>
            {
                string start = target.text ?? string.Empty;
                int len = VisibleLength(end, richTextEnabled);
                return f =>
                {
                    int n = Math.Max(0, (int)Math.Round(len * f));
                    if (n >= len) { target.text = end; return; }
                    var sb = new StringBuilder(Cut(end, n, richTextEnabled));
                    if (chars != null) for (int i = n; i < len; i++) sb.Append(chars[random.Next(chars.Length)]);
                    else if (start.Length > n) sb.Append(start, n, start.Length - n);
                    target.text = sb.ToString();
                };
            });
        }

        static int TagEnd(string s, int i, bool rich) => rich && s[i] == '<' ? s.IndexOf('>', i) : -1;

        static int VisibleLength(string s, bool rich)
        {
            int n = 0;
            for (int i = 0; i < s.Length; i++) { int j = TagEnd(s, i, rich); if (j > 0) i = j; else n++; }
            return n;
        }

        /// <summary>The first <paramref name="n"/> visible characters; rich-text tags are kept whole.</summary>
        static string Cut(string s, int n, bool rich)
        {
            var sb = new StringBuilder();
            int seen = 0;
            for (int i = 0; i < s.Length; i++)
            {
                int j = TagEnd(s, i, rich);
                if (j > 0) { sb.Append(s, i, j - i + 1); i = j; }
                else if (seen < n) { sb.Append(s[i]); seen++; }
                else if (!rich) break;
            }
            return sb.ToString();
        }

        // ---- RectTransform ----

        public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration, bool snapping = false) =>
            new Tweener(target, duration, () =>
            {
                Vector2 s = target.anchoredPosition;
                return f => target.anchoredPosition = V2(s, endValue, f, snapping);
            });

        public static Tweener DOAnchorPosX(this RectTransform target, float endValue, float duration, bool snapping = false) =>
            new Tweener(target, duration, () =>
            {
                float s = target.anchoredPosition.x;
                return f => { Vector2 p = target.anchoredPosition; p.x = S(L(s, endValue, f), snapping); target.anchoredPosition = p; };
            });

        public static Tweener DOAnchorPosY(this RectTransform target, float endValue, float duration, bool snapping = false) =>
            new Tweener(target, duration, () =>
            {
                float s = target.anchoredPosition.y;
                return f => { Vector2 p = target.anchoredPosition; p.y = S(L(s, endValue, f), snapping); target.anchoredPosition = p; };
            });

        public static Tweener DOSizeDelta(this RectTransform target, Vector2 endValue, float duration, bool snapping = false) =>
            new Tweener(target, duration, () =>
            {
                Vector2 s = target.sizeDelta;
                return f => target.sizeDelta = V2(s, endValue, f, snapping);
            });

        // ---- Transform ----

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false) =>
            new Tweener(target, duration, () =>
            {
                Vector3 s = target.localPosition;
                return f => target.localPosition = V3(s, endValue, f, snapping);
            });

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false) =>
            new Tweener(target, duration, () =>
            {
                float s = target.localPosition.y;
                return f => { Vector3 p = target.localPosition; p.y = S(L(s, endValue, f), snapping); target.localPosition = p; };
            });

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) =>
            new Tweener(target, duration, () =>
            {
                Vector3 s = RotationStart(target.eulerAngles, endValue, mode);
                return f => target.eulerAngles = V3(s, endValue, f, false);
            });

        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) =>
            new Tweener(target, duration, () =>
            {
                Vector3 s = RotationStart(target.localEulerAngles, endValue, mode);
                return f => target.localEulerAngles = V3(s, endValue, f, false);
            });

        /// <summary>The euler start to interpolate from: the current angles, or (Fast) the same rotation
        /// moved per axis to within 180 degrees of the end, so the tween takes the shortest way and ends on the literal end.</summary>
        static Vector3 RotationStart(Vector3 s, Vector3 e, RotateMode mode)
        {
            if (mode == RotateMode.FastBeyond360) return s;
            return new Vector3(e.x - Shortest(e.x - s.x), e.y - Shortest(e.y - s.y), e.z - Shortest(e.z - s.z));
        }

        static float Shortest(float d)
        {
            d %= 360f;
            if (d > 180f) d -= 360f; else if (d < -180f) d += 360f;
            return d;
        }

        // ---- By target: every tween made on this component ----

        /// <summary>Sends the tweens to their end values and fires OnComplete (infinite loops are left alone).</summary>
        public static int DOComplete(this Component target) => DOTween.ForTarget(target, t => t.Complete());

        public static int DOKill(this Component target, bool complete = false) =>
            DOTween.ForTarget(target, t => { if (complete) t.Complete(); t.Kill(); return true; });

        public static int DOPause(this Component target) =>
            DOTween.ForTarget(target, t => { if (!t.isPlaying) return false; t.isPlaying = false; return true; });

        /// <summary>Back to the start values, then plays.</summary>
        public static int DORestart(this Component target) => DOTween.ForTarget(target, t => { t.Restart(); return true; });

        public static int DOPlayForward(this Component target) =>
            DOTween.ForTarget(target, t => { if (t.isPlaying || t.isComplete) return false; t.isPlaying = true; return true; });

        public static int DOTogglePause(this Component target) =>
            DOTween.ForTarget(target, t =>
            {
                if (t.isPlaying) { t.isPlaying = false; return true; }
                if (t.isComplete) return false;
                t.isPlaying = true;
                return true;
            });
    }
}
