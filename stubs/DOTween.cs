// Stand-in for DOTween (DG.Tweening): tweens move their value to the end value over the duration with
// the engine's game time; a sequence places tweens one after another or together.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public class Tween
    {
        internal float duration;
        internal float position;
        internal float elapsed;
        internal bool begun;
        internal bool complete;
        internal UnityEngine.Object target;
        internal Action begin;
        internal Action<float> apply;

        /// <summary>Moves to the given time since the tween began; false once finished.</summary>
        internal virtual bool Goto(float time)
        {
            if (!(target is null) && target == null)
                return false;
            if (!begun)
            {
                begun = true;
                begin();
            }
            // Progress here is linear in time, unlike DOTween, whose tweens ease with OutQuad by
            // default; start and end values match, but values in between differ.
            float t = duration <= 0 ? 1 : Math.Min(1, time / duration);
            apply(t);
            return t < 1;
        }
    }

    public class Tweener : Tween
    {
        internal static Tweener Make(UnityEngine.Object target, float duration, Action begin, Action<float> apply)
        {
            Tweener tween = new Tweener { target = target, duration = duration, begin = begin, apply = apply };
            DOTween.playing.Add(tween);
            return tween;
        }

        internal static Tweener Float(UnityEngine.Object target, float duration, Func<float> get, Action<float> set, float end)
        {
            float start = 0;
            return Make(target, duration, () => start = get(), t => set(t >= 1 ? end : start + (end - start) * t));
        }
    }

    public sealed class Sequence : Tween
    {
        private readonly List<Tween> children = new List<Tween>();
        private float lastStart;


        public Sequence Append(Tween tween)
        {
            lastStart = duration;
            return Insert(duration, tween);
        }

        public Sequence Join(Tween tween)
        {
            return Insert(lastStart, tween);
        }

        /// <summary>Tweens can only be added before the sequence starts playing, as in DOTween.</summary>
        public Sequence Insert(float atPosition, Tween tween)
        {
            if (begun || tween == null)
                return this;
            DOTween.playing.Remove(tween);
            tween.position = atPosition;
            children.Add(tween);
            duration = Math.Max(duration, atPosition + tween.duration);
            return this;
        }

        public Sequence AppendInterval(float interval)
        {
            if (!begun)
                duration += interval;
            return this;
        }

        internal override bool Goto(float time)
        {
            begun = true;
            bool running = time < duration;
            foreach (Tween child in children)
                if (!child.complete && time >= child.position)
                    child.complete = !child.Goto(time - child.position);
            return running;
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> playing = new List<Tween>();

        public static Sequence Sequence()
        {
            Sequence sequence = new Sequence();
            playing.Add(sequence);
            return sequence;
        }

        internal static void Tick(float deltaTime)
        {
            foreach (Tween tween in playing.ToArray())
            {
                tween.elapsed += deltaTime;
                if (!tween.Goto(tween.elapsed))
                    playing.Remove(tween);
            }
        }

        internal static void Clear()
        {
            playing.Clear();
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 start = Vector3.one;
            return Tweener.Make(target, duration, () => start = target.localScale,
                t => target.localScale = t >= 1 ? endValue : start + (endValue - start) * t);
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration)
        {
            return Tweener.Float(target, duration, () => target.localPosition.x,
                x => target.localPosition = new Vector3(x, target.localPosition.y, target.localPosition.z), endValue);
        }

        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            return Tweener.Float(target, duration, () => target.color.a,
                a => target.color = new Color(target.color.r, target.color.g, target.color.b, a), endValue);
        }
    }
}
