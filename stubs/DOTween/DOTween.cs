// Stand-in for DOTween (DG.Tweening): the static entry points DOTween (To, ToAlpha, Sequence, Kill,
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

        public static Tweener To(DOSetter<float> setter, float startValue, float endValue, float duration)
        {
            return new ValueTweener<float>(() => startValue, v => setter(v), endValue, duration, ShortcutExtensions.LerpFloat);
        }

        public static Tweener ToAlpha(DOGetter<Color> getter, DOSetter<Color> setter, float endValue, float duration)
        {
            return new ValueTweener<float>(() => getter().a, a => { var c = getter(); c.a = a; setter(c); }, endValue, duration, ShortcutExtensions.LerpFloat);
        }

        public static Sequence Sequence() { return new Sequence(); }

        public static int Kill(object targetOrId, bool complete = false)
        {
            return TweenManager.ForEach(targetOrId, t => t.Kill(complete));
        }

        public static int Restart(object targetOrId, bool includeDelay = true)
        {
            return TweenManager.ForEach(targetOrId, t => t.Restart(includeDelay));
        }

        // the stand-in has no tween limit
        public static void SetTweensCapacity(int tweenersCapacity, int sequencesCapacity) { }
    }

    public static class DOVirtual
    {
        public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true)
        {
            var t = new ValueTweener<float>(() => 0f, v => { }, 1f, delay, ShortcutExtensions.LerpFloat);
            t.unscaledTime = ignoreTimeScale;
            t.onComplete = callback;
            return t;
        }
    }
}
