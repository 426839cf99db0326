// Stand-in for UnityEngine (Unity engine): ScriptableObject, data objects made with CreateInstance.
using System;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }

        public static ScriptableObject CreateInstance(Type type)
        {
            var so = (ScriptableObject)SerializedFields.NewInstance(type);
            SerializedFields.ApplyDefaults(so);
            Track(so);
            Messages.Send(so, "Awake");
            Messages.Send(so, "OnEnable");
            return so;
        }

        internal static void Track(ScriptableObject so) { Engine.ScriptableObjects.Add(so); }
    }
}
