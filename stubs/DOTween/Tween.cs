// Stand-in for DOTween (DG.Tweening): Tween, Tweener and Sequence. A tween waits out its delay, then runs
// its loops (Restart or Yoyo) on the player's clock; values move linearly and land exactly on their end. Callbacks: OnStart once
// after the delay, OnComplete at the end, OnKill when it is killed (by default right after completing).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public abstract class Tween
    {
        const double Epsilon = 1e-5;

        public float timeScale = 1f;

        internal object id;
        internal object target;
        internal float delay;
        internal int loops = 1;
        internal LoopType loopType;
        internal bool unscaledTime;
        internal bool autoKill = true;
        internal TweenCallback onStart, onComplete, onKill;

        internal bool active = true, playing = true;
        internal Sequence owner;
        bool startedUp, startFired, completed;
        double delayElapsed, position;

        internal Tween() { TweenManager.Add(this); }

        internal abstract float LoopDuration { get; }

        // once, before the tween first moves
        internal abstract void Startup();

        // fraction of a loop: 0 = start, 1 = exactly the end
        internal abstract void Apply(float fraction);

        internal virtual bool TargetDestroyed() { return target is UnityEngine.Object o && o == null; }

        // infinity for infinite loops (one loop when nested in a Sequence)
        internal double FullDuration(bool nested)
        {
            if (loops < 0) return nested ? delay + LoopDuration : double.PositiveInfinity;
            return (nested ? delay : 0) + (double)LoopDuration * loops;
        }

        internal bool IsComplete { get { return completed; } }

        internal bool StartedUp { get { return startedUp; } }

        internal void EnsureStartup()
        {
            if (startedUp) return;
            startedUp = true;
            Startup();
        }

        internal void Update(float deltaTime, float unscaledDeltaTime)
        {
            if (!active || !playing || completed) return;
            // Only the tween's own timeScale scales the step here; in DOTween the frame's delta is
            // also multiplied by the global DOTween.timeScale before the tween's timeScale is
            // applied.
            double step = (unscaledTime ? unscaledDeltaTime : deltaTime) * (double)timeScale;
            if (delayElapsed < delay)
            {
                delayElapsed += step;
                if (delayElapsed < delay - Epsilon) return;
                step = Math.Max(0, delayElapsed - delay);
                delayElapsed = delay;
            }
            FireStart();
            GotoPosition(position + step);
        }

        void FireStart()
        {
            EnsureStartup();
            if (startFired) return;
            startFired = true;
            TweenManager.Fire(onStart);
        }

        // to: the time after the delay, loops included
        internal void GotoPosition(double to)
        {
            if (!active) return;
            EnsureStartup();
            double full = FullDuration(false);
            if (to > full - Epsilon) to = full;
            if (to < 0) to = 0;
            position = to;
            try { Render(to); }
            catch (Exception e)
            {
                Debug.LogException(e);
                KillSilently();
                return;
            }
            if (to < full) completed = false;
            else if (!completed)
            {
                completed = true;
                TweenManager.Fire(onComplete);
                if (autoKill && owner == null) Kill(false);
            }
        }

        void Render(double pos)
        {
            double d = LoopDuration;
            long loop;
            float fraction;
            if (d <= 0) { loop = Math.Max(0, loops - 1); fraction = 1f; }
            else
            {
                loop = (long)Math.Floor(pos / d);
                if (loops >= 0 && loop >= loops) loop = loops - 1;
                double local = pos - loop * d;
                fraction = local >= d - Epsilon ? 1f : (float)(local / d);
            }
            if (loopType == LoopType.Yoyo && loop % 2 == 1) fraction = 1f - fraction;
            Apply(fraction);
        }

        internal void Goto(float to, bool andPlay)
        {
            if (!active) return;
            delayElapsed = delay;
            playing = andPlay;
            GotoPosition(to);
        }

        internal void Restart(bool includeDelay)
        {
            if (!active) return;
            Rewind(includeDelay);
            playing = true;
        }

        internal void Rewind(bool includeDelay)
        {
            if (!active) return;
            playing = false;
            completed = false;
            delayElapsed = includeDelay ? 0 : delay;
            if (startedUp) GotoPosition(0);
        }

        internal void Complete()
        {
            if (!active || loops < 0) return;
            delayElapsed = delay;
            GotoPosition(FullDuration(false));
        }

        internal void Kill(bool complete)
        {
            if (!active) return;
            if (complete)
            {
                Complete();
                if (!active) return;
            }
            active = false;
            KillNested();
            TweenManager.Fire(onKill);
        }

        internal void KillSilently()
        {
            active = false;
            KillNested();
        }

        internal virtual void KillNested() { }
    }

    public abstract class Tweener : Tween
    {
        internal abstract void MakeFrom();
    }

    internal sealed class ValueTweener<T> : Tweener
    {
        readonly Func<T> getter;
        readonly Action<T> setter;
        readonly Func<T, T, float, T> lerp;
        readonly float duration;
        T start, end;
        bool from;

        internal ValueTweener(Func<T> getter, Action<T> setter, T end, float duration, Func<T, T, float, T> lerp)
        {
            this.getter = getter;
            this.setter = setter;
            this.end = end;
            this.duration = duration;
            this.lerp = lerp;
        }

        internal override float LoopDuration { get { return duration; } }

        internal override void Startup()
        {
            var current = getter();
            if (from) { start = end; end = current; }
            else start = current;
        }

        internal override void Apply(float fraction)
        {
            // The fraction goes to the lerp unchanged, so no ease is applied and the value moves
            // linearly; DOTween first maps the fraction through the tween's ease, which is
            // Ease.OutQuad unless set otherwise.
            setter(fraction >= 1f ? end : fraction <= 0f ? start : lerp(start, end, fraction));
        }

        // From(): the given end becomes the start, the current value the end
        internal override void MakeFrom()
        {
            from = true;
            EnsureStartup();
            Apply(0f);
        }
    }

    public sealed class Sequence : Tween
    {
        readonly List<(Tween tween, float at)> children = new List<(Tween, float)>();
        float duration, lastStart;

        internal Sequence() { }

        internal override float LoopDuration { get { return duration; } }

        internal override bool TargetDestroyed()
        {
            foreach (var c in children)
                if (c.tween.TargetDestroyed()) return true;
            return false;
        }

        internal override void Startup() { }

        internal override void Apply(float fraction)
        {
            double time = fraction * (double)duration;
            // children not reached yet go back to their start (a new loop), later ones first, then the reached ones in order
            for (int i = children.Count - 1; i >= 0; i--)
            {
                var (tween, at) = children[i];
                if (tween.active && tween.StartedUp && time - at - tween.delay < 0) tween.GotoPosition(0);
            }
            foreach (var (tween, at) in children)
            {
                double local = time - at - tween.delay, end = tween.FullDuration(true) - tween.delay;
                if (!tween.active || local < 0 || tween.IsComplete && local >= end) continue;
                tween.GotoPosition(Math.Min(local, end));
            }
        }

        internal void Add(Tween tween, float at)
        {
            if (tween == null || tween.owner != null || !tween.active) return;
            tween.owner = this;
            TweenManager.Remove(tween);
            children.Add((tween, at));
            lastStart = at;
            duration = Math.Max(duration, at + (float)tween.FullDuration(true));
        }

        internal void AddInterval(float interval)
        {
            lastStart = duration;
            duration += interval;
        }

        internal float Length { get { return duration; } }
        internal float LastStart { get { return lastStart; } }

        internal override void KillNested()
        {
            foreach (var c in children) c.tween.Kill(false);
        }
    }
}
