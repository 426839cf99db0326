// Stand-in for UnityEngine (Unity engine): MonoBehaviour, the base of scripts (message methods, coroutines, Invoke).
using System.Collections;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        // lifecycle state, driven by StandIn.Engine
        internal bool awoken, enableCalled, started, pendingAwake;
        internal int seq, order;

        public Coroutine StartCoroutine(IEnumerator routine) { return CoroutineRunner.Start(this, routine); }

        public void StopCoroutine(IEnumerator routine) { CoroutineRunner.Stop(this, routine); }

        public void StopCoroutine(Coroutine routine) { CoroutineRunner.Stop(routine); }

        // any access; scaled time
        public void Invoke(string methodName, float time) { Engine.ScheduleInvoke(this, methodName, time); }
    }
}
