/*
 * MonoBehaviour base whose Dispose runs on destruction, plus static helpers that dispose the
 * IDisposable components on an object or on its whole subtree. A static set and depth counter, as
 * in UIContainer, keep any component from being disposed twice while disposals nest. They reset
 * when the outermost disposal finishes. The generic InstallInChildren helpers forward to
 * UIContainer<T>.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using Selrolor.Zombicide.Tools;

namespace Selrolor.Zombicide.UI
{
    public abstract class UIDisposable : MonoBehaviour, IDisposable
    {
        private static readonly HashSet<IDisposable> processed = new HashSet<IDisposable>();

        private static int recursion = 0;



        private static void Dispose(IDisposable refreshable)
        {
            if (UIDisposable.processed.Contains(refreshable))
            {
                return;
            }

            // The finally balances the depth and clears the set even if a Dispose throws.
            try
            {
                UIDisposable.recursion += 1;
                UIDisposable.processed.Add(refreshable);
                refreshable.Dispose();
            }
            finally
            {
                UIDisposable.recursion -= 1;
                if (UIDisposable.recursion == 0)
                {
                    UIDisposable.processed.Clear();
                }
            }
        }

        /// <summary>
        /// Only the first IDisposable component on the object is disposed.
        /// </summary>
        public static void Dispose(GameObject target)
        {
            if (target == null)
            {
                return;
            }

            var refreshable = target.GetComponent<IDisposable>();
            if (!object.ReferenceEquals(refreshable, null))
            {
                UIDisposable.Dispose(refreshable);
            }
        }

        public static void Dispose(Component target)
        {
            if (target == null)
            {
                return;
            }

            var refreshable = target as IDisposable;
            if (!object.ReferenceEquals(refreshable, null))
            {
                UIDisposable.Dispose(refreshable);
                return;
            }

            UIDisposable.Dispose(target.gameObject);
        }

        public static void DisposeChildren(GameObject target)
        {
            if (target == null)
            {
                return;
            }

            var refreshables = Tools.ListPool<IDisposable>.Get();

            // Includes inactive objects and the target's own components; disposal runs from last
            // found to first.
            target.GetComponentsInChildren<IDisposable>(true, refreshables);
            for (int i = refreshables.Count - 1; i >= 0; --i)
            {
                UIDisposable.Dispose(refreshables[i]);
            }

            Tools.ListPool<IDisposable>.Release(refreshables);
        }

        public static void DisposeChildren(Component target)
        {
            if (target == null)
            {
                return;
            }

            UIDisposable.DisposeChildren(target.gameObject);
        }

        protected void InstallInChildren<T>(T value)
        {
            UIContainer<T>.InstallInChildren(this, value);
        }

        protected static void InstallInChildren<T>(GameObject target, T value)
        {
            UIContainer<T>.InstallInChildren(target, value);
        }

        protected static void InstallInChildren<T>(Component target, T value)
        {
            UIContainer<T>.InstallInChildren(target, value);
        }

        /// <summary>
        /// The context menu entry lets Dispose be run from the inspector; the base implementation
        /// does nothing.
        /// </summary>
        [ContextMenu ("Dispose")]
        public virtual void Dispose()
        {
        }

        /// <summary>
        /// Destruction calls the virtual Dispose, so overrides release their state at that point
        /// too.
        /// </summary>
        protected virtual void OnDestroy()
        {
            this.Dispose();
        }
    }
}
