/*
 * Component that holds a data value, plus static helpers that push values into IUIContainer
 * components on an object or on its children. A static set per T records the containers already
 * served during the current nested install pass, so none is installed twice when installs cascade.
 * The set is cleared when the outermost call returns. The instance Install ignores an equal value
 * and otherwise brackets the change with OnUninstall of the old value and OnInstall of the new
 * one.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Selrolor.Zombicide.UI
{
    public abstract class UIContainer<T> : UIDisposable, IUIContainer<T>
    {
        /// <summary>
        /// Each closed generic type gets its own set and counter.
        /// </summary>
        private static readonly HashSet<IUIContainer<T>> processed = new HashSet<IUIContainer<T>>();

        private static int recursion = 0;

        private T data;

        public T Data
        {
            get { return this.data; }
            set { this.Install(value); }
        }



        private static void Install(IUIContainer<T> container, T value)
        {
            if (UIContainer<T>.processed.Contains(container))
            {
                return;
            }

            // The finally keeps the depth counter balanced and clears the set even if an Install
            // throws; only the outermost call, at depth zero, clears it.
            try
            {
                UIContainer<T>.recursion += 1;
                UIContainer<T>.processed.Add(container);
                container.Install(value);
            }
            finally
            {
                UIContainer<T>.recursion -= 1;
                if (UIContainer<T>.recursion == 0)
                {
                    UIContainer<T>.processed.Clear();
                }
            }
        }

        public static void Install(GameObject target, T value)
        {
            if (target == null)
            {
                return;
            }

            // Only the first IUIContainer<T> component on the object is used.
            var container = target.GetComponent<IUIContainer<T>>();
            if (!object.ReferenceEquals(container, null))
            {
                UIContainer<T>.Install(container, value);
            }
        }

        /// <summary>
        /// Uses the component itself when it is a container, otherwise looks for a container on its
        /// GameObject.
        /// </summary>
        public static void Install(Component target, T value)
        {
            if (target == null)
            {
                return;
            }

            var container = target as IUIContainer<T>;
            if (!object.ReferenceEquals(container, null))
            {
                UIContainer<T>.Install(container, value);
                return;
            }

            UIContainer<T>.Install(target.gameObject, value);
        }

        public static void InstallInChildren(GameObject target, T value)
        {
            if (target == null)
            {
                return;
            }

            var containers = Tools.ListPool<IUIContainer<T>>.Get();

            // Includes inactive children and the target's own components; containers are served
            // from last found to first.
            target.GetComponentsInChildren<IUIContainer<T>>(true, containers);
            for (int i = containers.Count - 1; i >= 0; i--)
            {
                UIContainer<T>.Install(containers[i], value);
            }

            Tools.ListPool<IUIContainer<T>>.Release(containers);
        }

        public static void InstallInChildren(Component target, T value)
        {
            if (target == null)
            {
                return;
            }

            UIContainer<T>.InstallInChildren(target.gameObject, value);
        }

        /// <summary>
        /// Installing the default value after base.Dispose runs OnUninstall for the current value,
        /// unless that value already is the default.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
            this.Install(default(T));
        }

        public virtual void Install(T value)
        {
            if (EqualityComparer<T>.Default.Equals(value, this.data))
            {
                return;
            }

            OnUninstall(this.data);
            this.data = value;
            OnInstall(this.data);
        }

        protected virtual void OnInstall(T value)
        {
        }

        protected virtual void OnUninstall(T value)
        {
        }
    }
}
