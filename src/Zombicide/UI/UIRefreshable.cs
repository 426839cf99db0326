/*
 * Base component whose static Refresh helpers refresh a component or a hierarchy so that each
 * refreshable runs at most once per outermost call, even when refreshes trigger nested ones. A
 * shared static set records what has already been refreshed, and a depth counter clears it when
 * the outermost call unwinds. Instances start themselves on the first Refresh or Start, and
 * afterwards refresh only while enabled and active, unless a subclass allows inactive or on-enable
 * refreshes.
 */
using Selrolor.Zombicide.Tools;
using System.Collections.Generic;
using UnityEngine;

namespace Selrolor.Zombicide.UI
{
    public abstract class UIRefreshable : UIDisposable, IUIRefreshable
    {
        /// <summary>
        /// Shared by all static helpers; entries stay until recursion drops back to zero.
        /// </summary>
        private readonly static HashSet<IUIRefreshable> processed = new HashSet<IUIRefreshable>();
        private static int recursion = 0;

        protected bool IsStarted { get; set; }

        protected UIRefreshable()
        {
        }

        private static void Refresh(IUIRefreshable refreshable)
        {
            // Already refreshed during the current outermost call, for example a parent refreshing
            // a child that refreshes the parent again.
            if (processed.Contains(refreshable))
            {
                return;
            }

            try
            {
                recursion++;
                processed.Add(refreshable);
                refreshable.Refresh();
            }
            finally
            {
                recursion--;

                // Cleared in finally, so an exception thrown by a Refresh still resets the set for
                // the next outermost call.
                if (recursion == 0)
                {
                    processed.Clear();
                }
            }
        }

        public static void Refresh(GameObject target)
        {
            IUIRefreshable refreshable = target.GetComponent<IUIRefreshable>();

            if (!object.ReferenceEquals(refreshable, null))
            {
                Refresh(refreshable);
            }
        }

        public static void Refresh(Component target)
        {
            IUIRefreshable refreshable = target as IUIRefreshable;

            if (!object.ReferenceEquals(refreshable, null))
            {
                Refresh(refreshable);
            }
            else
            {
                Refresh(target.gameObject);
            }
        }

        public static void RefreshChildren(GameObject target)
        {
            List<IUIRefreshable> refreshables = ListPool<IUIRefreshable>.Get();
            target.GetComponentsInChildren(true, refreshables);

            // The list includes inactive children and the target's own components.
            for (int i = refreshables.Count - 1; i >= 0; i--)
            {
                Refresh(refreshables[i]);
            }

            ListPool<IUIRefreshable>.Release(refreshables);
        }

        public static void RefreshChildren(Component target)
        {
            RefreshChildren(target.gameObject);
        }

        public static void RefreshChildrenExcludeSelf(GameObject target)
        {
            IUIRefreshable[] refreshables = target.GetComponents<IUIRefreshable>();

            try
            {
                recursion++;

                for (int i = refreshables.Length - 1; i >= 0; i--)
                {
                    // Pre-marks the target's own refreshables at a raised depth, so
                    // RefreshChildren skips them and the set survives until this method exits.
                    processed.Add(refreshables[i]);
                }

                RefreshChildren(target);
            }
            finally
            {
                recursion--;

                if (recursion == 0)
                {
                    processed.Clear();
                }
            }
        }

        public static void RefreshChildrenExcludeSelf(Component target)
        {
            try
            {
                recursion++;

                // Only the given component is excluded, and only if it is a UIRefreshable; other
                // refreshables on the same GameObject still refresh.
                processed.Add(target as UIRefreshable);
                RefreshChildren(target.gameObject);
            }
            finally
            {
                recursion--;

                if (recursion == 0)
                {
                    processed.Clear();
                }
            }
        }

        [ContextMenu("Refresh")]
        public virtual void Refresh()
        {
            // The base Refresh only performs the one-time start; subclasses extend it.
            if (!this.IsStarted)
            {
                this.IsStarted = true;
                Start();
            }
        }

        protected virtual bool IsRefreshableInInactiveState()
        {
            return false;
        }

        protected virtual bool IsRefreshableOnEnable()
        {
            return false;
        }

        protected virtual void RefreshOnlyWhenEnabledAndStarted()
        {
            if (this.IsStarted)
            {
                // Nothing happens before Start has run; overriding IsRefreshableInInactiveState
                // allows refreshes while disabled or inactive.
                if ((this.enabled && this.gameObject.activeInHierarchy) || this.IsRefreshableInInactiveState())
                {
                    this.Refresh();
                }
            }
        }

        protected virtual void OnEnable()
        {
            if (this.IsRefreshableOnEnable())
            {
                this.RefreshOnlyWhenEnabledAndStarted();
            }
        }

        protected virtual void Start()
        {
            if (!this.IsStarted)
            {
                this.IsStarted = true;

                this.RefreshOnlyWhenEnabledAndStarted();
            }
        }
    }
}
