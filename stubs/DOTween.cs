// A small working replacement of DOTween (DG.Tweening) and DOTweenExtension: tweens play on their
// own and advance once a frame by the scaled deltaTime, with linear easing. Only the members that
// EndGameUI calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public abstract class Tween
    {
        public object id;
        internal bool inSequence, killed;
        Action onComplete;

        internal Tween()
        {
            DOTween.tweens.Add(this);
            Engine.StartCoroutine(Play());
        }

        IEnumerator Play()
        {
            do yield return null;
            while (!killed && !inSequence && !Advance(Time.deltaTime));
        }

        /// <summary>Moves the tween on; true once it has ended.</summary>
        internal abstract bool Advance(float deltaTime);

        protected void Finish()
        {
            killed = true;
            DOTween.tweens.Remove(this);
            onComplete?.Invoke();
        }

        public Tween OnComplete(Action action)
        {
            onComplete = action;
            return this;
        }

        /// <summary>With complete, runs to the end at once, callbacks and final values included.</summary>
        public void Kill(bool complete = false)
        {
            if (complete && !killed) Advance(float.PositiveInfinity);
            killed = true;
            DOTween.tweens.Remove(this);
        }
    }

    public class Tweener : Tween
    {
        float from, to, elapsed;
        readonly float duration;
        readonly Action<float> setter;

        internal Tweener(float from, float to, float duration, Action<float> setter)
        {
            this.from = from;
            this.to = to;
            this.duration = duration;
            this.setter = setter;
        }

        /// <summary>Plays from the given value to the current one.</summary>
        public Tweener From()
        {
            (from, to) = (to, from);
            setter(from);
            return this;
        }

        internal override bool Advance(float deltaTime)
        {
            elapsed += deltaTime;
            float t = Math.Min(1, elapsed / duration);
            setter(from + (to - from) * t);
            if (t < 1) return false;
            Finish();
            return true;
        }
    }

    /// <summary>Runs its tweens and callbacks one after another.</summary>
    public class Sequence : Tween
    {
        readonly List<object> steps = new List<object>();

        public Sequence Append(Tween tween)
        {
            tween.inSequence = true;
            steps.Add(tween);
            return this;
        }

        public Sequence AppendCallback(Action callback)
        {
            steps.Add(callback);
            return this;
        }

        internal override bool Advance(float deltaTime)
        {
            for (; steps.Count > 0; steps.RemoveAt(0))
            {
                if (steps[0] is Tween tween)
                {
                    if (!tween.Advance(deltaTime)) return false;
                }
                else ((Action)steps[0])();
            }
            Finish();
            return true;
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> tweens = new List<Tween>();

        public static Tweener To(Func<int> getter, Action<int> setter, int endValue, float duration)
        {
            return new Tweener(getter(), endValue, duration, v => setter((int)Math.Round(v)));
        }

        public static Sequence Sequence() => new Sequence();

        /// <summary>Ends the tweens with that id.</summary>
        public static void Kill(object id, bool complete = false)
        {
            foreach (Tween tween in tweens.Where(t => Equals(t.id, id)).ToList()) tween.Kill(complete);
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return new Tweener(target.localScale.x, endValue, duration, s => target.localScale = new Vector3(s, s, s));
        }

        /// <summary>Shakes the camera's rotation, less and less, and returns it at the end.</summary>
        public static Tweener DOShakeRotation(this Camera target, float duration, float strength)
        {
            System.Random random = new System.Random();
            Vector3 rotation = target.transform.eulerAngles;
            return new Tweener(0, 1, duration, t => target.transform.eulerAngles =
                rotation + new Vector3(0, 0, (float)(random.NextDouble() * 2 - 1) * strength * (1 - t)));
        }
    }
}

namespace DOTweenExtension
{
    public static class TextExtension
    {
        /// <summary>Counts the text from one whole number to another.</summary>
        public static DG.Tweening.Tweener DOTextInt(this Text text, int from, int to, float duration)
        {
            return DG.Tweening.DOTween.To(() => from, v => text.text = v.ToString(), to, duration);
        }
    }
}
