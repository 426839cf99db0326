// Replacement for the Zenject dependency-injection library (not Zenject's source).
// Helpers: which MonoBehaviours of a game object tree get injected, and readable names for messages.

using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Zenject
{
    internal static class ZenUtil
    {
        // inactive included, children before their parents; contexts, installers and the engine's own components left out
        public static List<MonoBehaviour> GetInjectableMonoBehaviours(GameObject gameObject)
        {
            var result = new List<MonoBehaviour>();
            AddInjectableMonoBehaviours(gameObject, result);
            return result;
        }

        public static void AddInjectableMonoBehaviours(GameObject gameObject, List<MonoBehaviour> result)
        {
            if (gameObject == null)
            {
                return;
            }

            Transform transform = gameObject.transform;
            for (int i = 0; i < transform.childCount; i++)
            {
                AddInjectableMonoBehaviours(transform.GetChild(i).gameObject, result);
            }

            foreach (MonoBehaviour behaviour in gameObject.GetComponents<MonoBehaviour>())
            {
                if (IsInjectableMonoBehaviour(behaviour))
                {
                    result.Add(behaviour);
                }
            }
        }

        public static bool IsInjectableMonoBehaviour(MonoBehaviour behaviour)
        {
            if (behaviour == null)
            {
                return false;
            }

            Type type = behaviour.GetType();
            return !(behaviour is Context) && !(behaviour is MonoInstallerBase) && !InjectTypeInfo.IsEngineType(type);
        }

        // "Action<DiContainer>" rather than "System.Action`1[...]"
        public static string TypeName(Type type)
        {
            if (type == null)
            {
                return "null";
            }

            if (type.IsArray)
            {
                return TypeName(type.GetElementType()) + "[]";
            }

            string name = type.IsNested ? TypeName(type.DeclaringType) + "." + type.Name : type.Name;
            if (!type.IsGenericType)
            {
                return name;
            }

            int tick = name.IndexOf('`');
            if (tick >= 0)
            {
                name = name.Substring(0, tick);
            }

            Type[] arguments = type.GetGenericArguments();
            if (type.IsNested)
            {
                arguments = arguments.Skip(type.DeclaringType.GetGenericArguments().Length).ToArray();
            }

            return arguments.Length == 0 ? name : name + "<" + string.Join(", ", arguments.Select(TypeName)) + ">";
        }

        // "'Path/To/Object' (Type)" for a component, else the type name
        public static string DescribeObject(object instance, Type type)
        {
            var component = instance as Component;
            if (!ReferenceEquals(component, null) && component != null)
            {
                return string.Format("'{0}' ({1})", PathOf(component.transform), TypeName(type));
            }

            return string.Format("'{0}'", TypeName(type));
        }

        private static string PathOf(Transform transform)
        {
            string path = transform.name;
            for (Transform p = transform.parent; p != null; p = p.parent)
            {
                path = p.name + "/" + path;
            }

            return path;
        }
    }
}
