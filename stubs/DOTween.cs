// Stand-in for DOTween (DG.Tweening), which no registry here serves: a small replacement holding
// only what TweenProxy and ScriptHelper call. Each setter stores its value on the tween, where the
// host can read it and run the callbacks; time-based playback is DOTween's engine and is not written.
using System.Collections.Generic;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease { Unset, Linear, InQuad, OutQuad, InOutQuad, OutBounce }

    public abstract class Tween
    {
        public bool isRelative;
        public float delay;
        public Ease easeType;
        public object id;
        public int loops = 1;
        public TweenCallback onStart, onPlay, onPause, onRewind, onComplete, onKill;
    }

    public class Tweener : Tween
    {
    }

    public class Sequence : Tween
    {
        public readonly List<Tween> appended = new List<Tween>();
        public float prependedInterval;

        public Sequence Append(Tween t)
        {
            appended.Add(t);
            return this;
        }

        /// <summary>
        /// This stub only adds the interval to a stored total, while DOTween inserts the gap at the
        /// start of the sequence and pushes the tweens already in it later.
        /// </summary>
        public Sequence PrependInterval(float interval)
        {
            prependedInterval += interval;
            return this;
        }
    }

    /// <summary>
    /// Settings to give several tweens at once through SetAs; a field left null is not copied.
    /// </summary>
    public class TweenParams
    {
        public bool? isRelative;
        public float? delay;
        public Ease? easeType;
        public object id;
        public int? loops;
        public TweenCallback onStart, onPlay, onPause, onRewind, onComplete, onKill;
    }

    public static class TweenSettingsExtensions
    {
        public static T SetRelative<T>(this T t, bool isRelative = true) where T : Tween { t.isRelative = isRelative; return t; }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.easeType = ease; return t; }
        public static T SetId<T>(this T t, object id) where T : Tween { t.id = id; return t; }
        public static T SetLoops<T>(this T t, int loops) where T : Tween { t.loops = loops; return t; }
        /// <summary>
        /// Each On… setter here only stores its callback, and nothing in this stub ever calls one,
        /// while DOTween calls them itself as the tween starts, plays, pauses, rewinds, completes
        /// or is killed.
        /// </summary>
        public static T OnStart<T>(this T t, TweenCallback action) where T : Tween { t.onStart = action; return t; }
        public static T OnPlay<T>(this T t, TweenCallback action) where T : Tween { t.onPlay = action; return t; }
        public static T OnPause<T>(this T t, TweenCallback action) where T : Tween { t.onPause = action; return t; }
        public static T OnRewind<T>(this T t, TweenCallback action) where T : Tween { t.onRewind = action; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
        public static T OnKill<T>(this T t, TweenCallback action) where T : Tween { t.onKill = action; return t; }

        public static T SetAs<T>(this T t, TweenParams p) where T : Tween
        {
            t.isRelative = p.isRelative ?? t.isRelative;
            t.delay = p.delay ?? t.delay;
            t.easeType = p.easeType ?? t.easeType;
            t.id = p.id ?? t.id;
            t.loops = p.loops ?? t.loops;
            t.onStart = p.onStart ?? t.onStart;
            t.onPlay = p.onPlay ?? t.onPlay;
            t.onPause = p.onPause ?? t.onPause;
            t.onRewind = p.onRewind ?? t.onRewind;
            t.onComplete = p.onComplete ?? t.onComplete;
            t.onKill = p.onKill ?? t.onKill;
            return t;
        }
    }
}
