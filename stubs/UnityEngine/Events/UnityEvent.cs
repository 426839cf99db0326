// Stand-in for UnityEngine.Events (Unity engine): UnityAction delegates and UnityEvent with persistent calls (serialized, set
// in the editor) and runtime listeners.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    // Persistent calls are serialized (Instantiate copies them, the target remapped to the copy) and called before the runtime listeners
    [Serializable]
    public abstract class UnityEventBase
    {
        [Serializable]
        class PersistentCall
        {
            [SerializeField] internal Object m_Target;
            [SerializeField] internal string m_MethodName;
            [SerializeField] internal bool m_HasBoolArgument;
            [SerializeField] internal bool m_BoolArgument;
        }

        [SerializeField] List<PersistentCall> m_PersistentCalls = new List<PersistentCall>();
        [NonSerialized] List<Delegate> listeners;

        protected abstract MethodInfo FindMethod(Object target, string methodName);

        MethodInfo FindMethod(Object target, string methodName, bool hasBoolArgument)
        {
            return hasBoolArgument ? target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public, null, new[] { typeof(bool) }, null) : FindMethod(target, methodName);
        }

        /// <summary>
        /// Only calls with no argument, a bool, or the event's own argument can be stored here;
        /// Unity's persistent calls can also carry an int, float, string or Object argument.
        /// </summary>
        internal void AddPersistentCall(Object target, string methodName, bool? boolArgument = null)
        {
            if (target == null || FindMethod(target, methodName, boolArgument.HasValue) == null) throw new ArgumentException("No public method " + methodName + " taking the call's arguments on " + target);
            m_PersistentCalls.Add(new PersistentCall { m_Target = target, m_MethodName = methodName, m_HasBoolArgument = boolArgument.HasValue, m_BoolArgument = boolArgument ?? false });
        }

        // Skips the calls whose target was destroyed
        protected void InvokePersistentCalls(object[] args)
        {
            foreach (var call in m_PersistentCalls.ToArray())
                if (call.m_Target != null) FindMethod(call.m_Target, call.m_MethodName, call.m_HasBoolArgument).Invoke(call.m_Target, BindingFlags.DoNotWrapExceptions, null, call.m_HasBoolArgument ? new object[] { call.m_BoolArgument } : args, null);
        }

        protected void AddDelegate(Delegate d)
        {
            if (d == null) return;
            if (listeners == null) listeners = new List<Delegate>();
            listeners.Add(d);
        }

        protected void RemoveDelegate(Delegate d) { listeners?.RemoveAll(x => x.Equals(d)); }

        protected Delegate[] Listeners() { return listeners != null ? listeners.ToArray() : new Delegate[0]; }

        // Runtime listeners only, as in Unity
        public void RemoveAllListeners() { listeners?.Clear(); }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) { AddDelegate(call); }
        public void RemoveListener(UnityAction call) { RemoveDelegate(call); }

        public void Invoke()
        {
            InvokePersistentCalls(new object[0]);
            foreach (UnityAction a in Listeners()) a();
        }

        protected override MethodInfo FindMethod(Object target, string methodName) { return target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public, null, Type.EmptyTypes, null); }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) { AddDelegate(call); }
        public void RemoveListener(UnityAction<T0> call) { RemoveDelegate(call); }

        public void Invoke(T0 arg0)
        {
            InvokePersistentCalls(new object[] { arg0 });
            foreach (UnityAction<T0> a in Listeners()) a(arg0);
        }

        protected override MethodInfo FindMethod(Object target, string methodName) { return target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public, null, new[] { typeof(T0) }, null); }
    }
}
