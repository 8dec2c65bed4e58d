// Stand-in for DOTween (DG.Tweening): a small working replacement written from its callers in this
// project, not DOTween's code. Tweens and sequences run over game time from a MonoBehaviour on an
// object kept across scenes.
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

namespace DG.Tweening
{
    public enum Ease { OutQuad, OutSine, InOutSine }

    public enum LoopType { Restart, Yoyo }

    public enum LogBehaviour { ErrorsOnly }

    public class Tween
    {
        internal float duration, elapsed;
        internal int loops = 1;
        internal LoopType loopType;
        internal Ease ease;
        internal bool relative, started;
        internal Action onComplete;
        internal Object target;

        // Puts the tween at the given time from its start; true once its last loop has ended.
        internal bool Goto(float time)
        {
            int loop = (int)(time / duration);
            bool done = loops >= 0 && loop >= loops;
            if (done)
            {
                loop = loops - 1;
            }
            float t = done ? duration : time - loop * duration;
            Apply(loopType == LoopType.Yoyo && loop % 2 == 1 ? duration - t : t);
            return done;
        }

        internal virtual void Apply(float time)
        {
        }
    }

    public class Tweener : Tween
    {
        private Func<Vector3> getter;
        private Action<Vector3> setter;
        private Vector3 from, to;

        internal Tweener(Func<Vector3> getter, Action<Vector3> setter, Vector3 endValue, float duration, Object target)
        {
            this.getter = getter;
            this.setter = setter;
            this.duration = duration;
            this.target = target;
            to = endValue;
            DOTween.Tweens.Add(this);
        }

        internal override void Apply(float time)
        {
            if (!started)
            {
                started = true;
                from = getter();
                if (relative)
                {
                    to += from;
                }
            }
            float p = time / duration;
            switch (ease)
            {
                case Ease.OutSine:
                    p = (float)Math.Sin(p * Math.PI / 2);
                    break;
                case Ease.InOutSine:
                    p = (float)(1 - Math.Cos(p * Math.PI)) / 2;
                    break;
                default:
                    p = p * (2 - p);
                    break;
            }
            setter(from + (to - from) * p);
        }
    }

    public class Sequence : Tween
    {
        private List<(float start, Tween tween)> tweens = new List<(float, Tween)>();
        private float last;

        public Sequence Append(Tween t)
        {
            return Insert(duration, t);
        }

        public Sequence Join(Tween t)
        {
            return Insert(last, t);
        }

        public Sequence Insert(float atPosition, Tween t)
        {
            DOTween.Tweens.Remove(t);
            tweens.Add((atPosition, t));
            last = atPosition;
            duration = Math.Max(duration, atPosition + t.duration);
            return this;
        }

        /// <summary>
        /// Returns the length of one loop and ignores SetLoops, while DOTween's Duration includes
        /// loops by default.
        /// </summary>
        public float Duration()
        {
            return duration;
        }

        internal override void Apply(float time)
        {
            foreach ((float start, Tween t) in tweens)
            {
                if (t.started || time >= start)
                {
                    t.Goto(Math.Clamp(time - start, 0, t.duration));
                }
            }
        }
    }

    public static class DOTween
    {
        private static DOTweenComponent runner;

        internal static List<Tween> Tweens
        {
            get
            {
                if (!runner)
                {
                    GameObject host = new GameObject("[DOTween]");
                    Object.DontDestroyOnLoad(host);
                    runner = host.AddComponent<DOTweenComponent>();
                }
                return runner.tweens;
            }
        }

        /// <summary>
        /// Does nothing with its arguments in this stub, whereas DOTween's Init applies the
        /// recycling, safe mode and log settings.
        /// </summary>
        public static void Init(bool recycleAllByDefault, bool useSafeMode, LogBehaviour logBehaviour)
        {
        }

        public static Tweener To(Func<Vector3> getter, Action<Vector3> setter, Vector3 endValue, float duration)
        {
            return new Tweener(getter, setter, endValue, duration, null);
        }

        public static Sequence Sequence()
        {
            Sequence sequence = new Sequence();
            Tweens.Add(sequence);
            return sequence;
        }
    }

    public class DOTweenComponent : MonoBehaviour
    {
        internal List<Tween> tweens = new List<Tween>();

        private void Update()
        {
            foreach (Tween t in tweens.ToArray())
            {
                if (t.target is Object target && !target)
                {
                    tweens.Remove(t);
                    continue;
                }
                t.elapsed += Time.deltaTime;
                if (t.Goto(t.elapsed))
                {
                    tweens.Remove(t);
                    t.onComplete?.Invoke();
                }
            }
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return new Tweener(() => target.position, v => target.position = v, endValue, duration, target);
        }

        public static Tweener DOMoveX(this Transform target, float endValue, float duration)
        {
            return new Tweener(() => target.position, v => target.position = new Vector3(v.x, target.position.y, target.position.z), new Vector3(endValue, 0), duration, target);
        }

        public static Tweener DOMoveY(this Transform target, float endValue, float duration)
        {
            return new Tweener(() => target.position, v => target.position = new Vector3(target.position.x, v.y, target.position.z), new Vector3(0, endValue), duration, target);
        }

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration)
        {
            return new Tweener(() => target.eulerAngles, v => target.eulerAngles = v, endValue, duration, target);
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return new Tweener(() => target.localScale, v => target.localScale = v, new Vector3(endValue, endValue, endValue), duration, target);
        }

        public static Tweener DOScaleY(this Transform target, float endValue, float duration)
        {
            return new Tweener(() => target.localScale, v => target.localScale = new Vector3(target.localScale.x, v.y, target.localScale.z), new Vector3(0, endValue), duration, target);
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        public static T SetRelative<T>(this T t) where T : Tween
        {
            t.relative = true;
            return t;
        }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t.loops = loops;
            t.loopType = loopType;
            return t;
        }

        public static T OnComplete<T>(this T t, Action action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }
    }
}
