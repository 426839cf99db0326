// Stand-in for DOTween (DG.Tweening): the list of running tweens and the hidden MonoBehaviour that
// drives them each frame (scaled Time.deltaTime, or Time.unscaledDeltaTime for SetUpdate(true)). The driver is created on first
// use (DontDestroyOnLoad); when it has been destroyed (the engine was reset) the old tweens are dropped and a new driver is made.
// A tween whose target is a destroyed Unity object is killed without callbacks.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    internal static class TweenManager
    {
        static readonly List<Tween> tweens = new List<Tween>();
        static TweenDriver driver;
        static bool driverMade;

        internal static List<Tween> Tweens
        {
            get
            {
                DropIfReset();
                return tweens;
            }
        }

        static void DropIfReset()
        {
            if (!driverMade || driver != null) return;
            tweens.Clear();
            driverMade = false;
        }

        internal static void Add(Tween tween)
        {
            DropIfReset();
            if (!driverMade)
            {
                var go = new GameObject("[DOTween]");
                go.hideFlags = HideFlags.HideAndDontSave;
                UnityEngine.Object.DontDestroyOnLoad(go);
                driver = go.AddComponent<TweenDriver>();
                driverMade = true;
            }
            tweens.Add(tween);
        }

        internal static void Remove(Tween tween) { tweens.Remove(tween); }

        internal static void Update(float deltaTime, float unscaledDeltaTime)
        {
            foreach (var t in tweens.ToArray())
            {
                if (!t.active) continue;
                if (t.TargetDestroyed()) t.KillSilently();
                else t.Update(deltaTime, unscaledDeltaTime);
            }
            tweens.RemoveAll(t => !t.active);
        }

        // an exception is logged and does not stop the tweens
        internal static void Fire(TweenCallback callback)
        {
            if (callback == null) return;
            try { callback(); }
            catch (Exception e) { Debug.LogException(e); }
        }

        internal static int ForEach(object targetOrId, Action<Tween> action)
        {
            int n = 0;
            foreach (var t in Tweens.ToArray())
            {
                if (!t.active || !(Equals(t.id, targetOrId) || t.target != null && ReferenceEquals(t.target, targetOrId))) continue;
                action(t);
                n++;
            }
            return n;
        }
    }

    internal sealed class TweenDriver : MonoBehaviour
    {
        void Update() { TweenManager.Update(Time.deltaTime, Time.unscaledDeltaTime); }
    }
}
