/*
 * Invokes a UnityEvent only while its target still exists and, for the AliveAndActive overloads,
 * only while it is also active. The null checks use Unity's overloaded equality, so destroyed
 * objects count as gone.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using Object = UnityEngine.Object;

namespace Selrolor.Zombicide.UI
{
    public static class UIHelpers
    {

        public static void InvokeIfAlive(Object target, UnityEvent onEvent)
        {
            if (target != null)
            {
                onEvent.Invoke();
            }
        }

        public static void InvokeIfAliveAndActive(GameObject target, UnityEvent onEvent)
        {
            if (target != null && target.activeInHierarchy)
            {
                onEvent.Invoke();
            }
        }

        public static void InvokeIfAliveAndActive(Component target, UnityEvent onEvent)
        {
            if (target != null && target.gameObject.activeInHierarchy)
            {
                onEvent.Invoke();
            }
        }

        /// <summary>
        /// For a Behaviour, the component must also be enabled, not just active in the hierarchy.
        /// </summary>
        public static void InvokeIfAliveAndActive(Behaviour target, UnityEvent onEvent)
        {
            if (target != null && target.isActiveAndEnabled)
            {
                onEvent.Invoke();
            }
        }

    }
}
