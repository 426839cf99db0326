// Stand-in for UnityEngine (Unity engine): the scheduler that steps coroutines once per frame, as Unity's player loop does.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine.StandIn
{
    internal static class CoroutineRunner
    {
        static readonly List<Coroutine> running = new List<Coroutine>();
        const double Epsilon = 1e-6;

        internal static void Reset()
        {
            foreach (var c in running) c.finished = true;
            running.Clear();
        }

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (owner.destroyed || owner.go == null || !owner.go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = owner, routine = routine };
            co.stack.Push(routine);
            running.Add(co);
            Step(co);
            return co;
        }

        internal static void Stop(Coroutine co)
        {
            if (co != null) Finish(co, false);
        }

        internal static void Stop(MonoBehaviour owner, IEnumerator routine)
        {
            foreach (var co in running.ToArray())
                if (co.owner == owner && ReferenceEquals(co.routine, routine)) Finish(co, false);
        }

        internal static void StopAll(MonoBehaviour owner)
        {
            foreach (var co in running.ToArray())
                if (ReferenceEquals(co.owner, owner)) Finish(co, false);
        }

        static void Finish(Coroutine co, bool resumeWaiters)
        {
            if (co.finished) return;
            co.finished = true;
            running.Remove(co);
            var waiters = co.waiters.ToArray();
            co.waiters.Clear();
            if (!resumeWaiters) return; // a stopped coroutine never ends for those waiting on it
            foreach (var w in waiters)
                if (!w.finished && ReferenceEquals(w.waitingOn, co)) Step(w);
        }

        static void Step(Coroutine co)
        {
            co.waitingOn = null;
            while (!co.finished)
            {
                var top = co.stack.Peek();
                bool moved;
                object current = null;
                try
                {
                    moved = top.MoveNext();
                    if (moved) current = top.Current;
                }
                catch (Exception e)
                {
                    Debug.LogException(e, co.owner);
                    Finish(co, true);
                    return;
                }
                if (co.finished) return;
                if (!moved)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0) { Finish(co, true); return; }
                    continue;
                }
                co.yieldSerial = Engine.FrameSerial;
                switch (current)
                {
                    case Coroutine other:
                        if (other.finished) continue;
                        co.waitingOn = other;
                        other.waiters.Add(co);
                        return;
                    case CustomYieldInstruction custom:
                        if (!custom.keepWaiting) continue;
                        co.waitingOn = custom;
                        return;
                    case AsyncOperation op:
                        if (op.isDone) continue;
                        co.waitingOn = op;
                        return;
                    case IEnumerator nested:
                        co.stack.Push(nested);
                        continue;
                    case WaitForSeconds w:
                        co.waitingOn = w;
                        co.waitUntil = Time.timeAsDouble + w.seconds;
                        return;
                    default:
                        // WaitForFixedUpdate also falls into this branch, so the stub resumes it
                        // after the next frame's Update like null. Unity resumes it after the next
                        // FixedUpdate step, and the frame loop here runs no fixed step.
                        co.waitingOn = current; // null, WaitForEndOfFrame or anything else: a frame
                        return;
                }
            }
        }

        static bool Ready(Coroutine co, bool endOfFrame)
        {
            var w = co.waitingOn;
            // The stub renders nothing, so this pass comes right after LateUpdate. In Unity,
            // WaitForEndOfFrame resumes only after the cameras and GUI have drawn the frame.
            if (endOfFrame) return w is WaitForEndOfFrame;
            if (w is WaitForEndOfFrame || w is Coroutine) return false;
            if (co.yieldSerial >= Engine.FrameSerial) return false; // yielded during this frame's update: next frame
            switch (w)
            {
                case WaitForSeconds _: return Time.timeAsDouble + Epsilon >= co.waitUntil;
                case CustomYieldInstruction c: return !c.keepWaiting;
                case AsyncOperation op: return op.isDone;
                default: return true;
            }
        }

        // after Update (endOfFrame false) or at the end of the frame
        internal static void RunPass(bool endOfFrame)
        {
            foreach (var co in running.ToArray())
            {
                if (co.finished) continue;
                var owner = co.owner;
                if (owner.destroyed || owner.go == null || !owner.go.IsLive || !owner.go.activeInHierarchy)
                {
                    Finish(co, false);
                    continue;
                }
                bool ready;
                try { ready = Ready(co, endOfFrame); }
                catch (Exception e)
                {
                    Debug.LogException(e, owner);
                    Finish(co, true);
                    continue;
                }
                if (ready) Step(co);
            }
        }
    }
}
