// Stand-in for DOTween (DG.Tweening): the settings and controls of a tween (SetEase, SetDelay, SetLoops,
// SetUpdate, SetId, OnStart/OnComplete/OnKill, From, the Sequence builders, Kill, Play, Goto).
using UnityEngine;

namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        // the stand-in moves every value linearly
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { return t; }

        /// <summary>
        /// The curve is dropped too, where DOTween would shape the tween's progress with it.
        /// </summary>
        public static T SetEase<T>(this T t, AnimationCurve animCurve) where T : Tween { return t; }

        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }

        // -1: forever
        public static T SetLoops<T>(this T t, int loops) where T : Tween { t.loops = loops == 0 ? 1 : loops; return t; }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t.loopType = loopType;
            return t.SetLoops(loops);
        }

        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween { t.unscaledTime = isIndependentUpdate; return t; }

        public static T SetId<T>(this T t, object id) where T : Tween { t.id = id; return t; }

        public static T OnStart<T>(this T t, TweenCallback action) where T : Tween { t.onStart = action; return t; }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }

        public static T OnKill<T>(this T t, TweenCallback action) where T : Tween { t.onKill = action; return t; }

        public static T From<T>(this T t) where T : Tweener { t.MakeFrom(); return t; }

        public static Sequence Append(this Sequence s, Tween t) { s.Add(t, s.Length); return s; }

        public static Sequence Join(this Sequence s, Tween t) { s.Add(t, s.LastStart); return s; }

        public static Sequence Insert(this Sequence s, float atPosition, Tween t) { s.Add(t, atPosition); return s; }

        public static Sequence AppendInterval(this Sequence s, float interval) { s.AddInterval(interval); return s; }
    }

    public static class TweenExtensions
    {
        public static void Kill(this Tween t, bool complete = false)
        {
            if (t != null && t.owner == null) t.Kill(complete);
        }

        public static T Play<T>(this T t) where T : Tween
        {
            if (t != null && t.active) t.playing = true;
            return t;
        }

        public static void Goto(this Tween t, float to, bool andPlay = false)
        {
            if (t != null && t.owner == null) t.Goto(to, andPlay);
        }
    }
}
