// Stand-in for DOTween (DG.Tweening), written for this project: the static entry points DOTween (To, ToAlpha, Sequence, Kill,
// Restart) and DOVirtual.DelayedCall.
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return new ValueTweener<float>(() => getter(), v => setter(v), endValue, duration, ShortcutExtensions.LerpFloat);
        }

        /// <summary>A tween of a value that is not read: it goes from <paramref name="startValue"/> to <paramref name="endValue"/>.</summary>
        public static Tweener To(DOSetter<float> setter, float startValue, float endValue, float duration)
        {
            return new ValueTweener<float>(() => startValue, v => setter(v), endValue, duration, ShortcutExtensions.LerpFloat);
        }

        /// <summary>Tweens the alpha of a color.</summary>
        public static Tweener ToAlpha(DOGetter<Color> getter, DOSetter<Color> setter, float endValue, float duration)
        {
            return new ValueTweener<float>(() => getter().a, a => { var c = getter(); c.a = a; setter(c); }, endValue, duration, ShortcutExtensions.LerpFloat);
        }

        public static Sequence Sequence() { return new Sequence(); }

        /// <summary>Kills the tweens with that id or target (completing them first with <paramref name="complete"/>); returns how many.</summary>
        public static int Kill(object targetOrId, bool complete = false)
        {
            return TweenManager.ForEach(targetOrId, t => t.Kill(complete));
        }

        /// <summary>Restarts the tweens with that id or target; returns how many.</summary>
        public static int Restart(object targetOrId, bool includeDelay = true)
        {
            return TweenManager.ForEach(targetOrId, t => t.Restart(includeDelay));
        }

        /// <summary>The stand-in has no tween limit: nothing to reserve.</summary>
        public static void SetTweensCapacity(int tweenersCapacity, int sequencesCapacity) { }
    }

    public static class DOVirtual
    {
        /// <summary>Calls back after <paramref name="delay"/> seconds, of unscaled time unless <paramref name="ignoreTimeScale"/> is false.</summary>
        public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true)
        {
            var t = new ValueTweener<float>(() => 0f, v => { }, 1f, delay, ShortcutExtensions.LerpFloat);
            t.unscaledTime = ignoreTimeScale;
            t.onComplete = callback;
            return t;
        }
    }
}
