/*
 * Keeps a UI container subscribed to PropertyChanged on its installed data and on any extra
 * senders. Their changes pass the IsTrackablePropertyChanged filter before reaching
 * OnTrackablePropertyChanged. Senders sit in a single-reference slot until a second distinct one
 * arrives; from then on a list holds all of them. Handlers are attached only after Awake has run:
 * before that, AddSender and RemoveSender just record or forget senders, and Awake subscribes
 * whatever was recorded. Installing data adds it as a sender, uninstalling removes it, and Dispose
 * drops every sender.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using UnityEngine;

namespace Selrolor.Zombicide.UI
{
    /// <summary>
    /// Adds reactive behavior to UI container. Each container should handle PropertyChanged events for
    /// Data field and all trackable fields. When Data is changed then new Data field should be subscribed
    /// automatically(unsubscribed from old Data field) or manually
    /// ATTENTION: You should write unsubscribing code manually
    /// </summary>
    public abstract class UIReactiveContainer<T> : UIContainer<T>
    {
        /// <summary>
        /// Set once by Awake; until then senders are stored but not subscribed, so add, remove and
        /// clear touch handlers only when this is true.
        /// </summary>
        private bool isAwaked = false;
        /// <summary>
        /// Once true it stays true: the list stays in use even after removals empty it, and
        /// singleSender is no longer used.
        /// </summary>
        private bool manyMode = false;
        private List<INotifyPropertyChanged> manySenders;
        private INotifyPropertyChanged singleSender;

        /// <summary>
        /// New value was set to Data field. Container should handle all changes in refresh
        /// method if possible
        /// </summary>
        protected abstract void OnTrackablePropertyChanged(object sender, PropertyChangedEventArgs e);


        public override void Dispose()
        {
            base.Dispose();
            RemoveAllSenders();
        }

        /// <summary>
        /// Overload for untyped senders; objects that do not implement INotifyPropertyChanged
        /// become null and are ignored.
        /// </summary>
        protected void AddSender(object sender)
        {
            AddSender(sender as INotifyPropertyChanged);
        }

        protected void AddSender(INotifyPropertyChanged sender)
        {
            if (sender == null)
            {
                return;
            }

            // Duplicates are ignored in both modes, so a sender is subscribed at most once.
            if (manyMode)
            {
                int index = manySenders.IndexOf(sender);

                if (index == -1)
                {
                    if (isAwaked)
                    {
                        sender.PropertyChanged += OnAnyPropertyChanged;
                    }

                    manySenders.Add(sender);
                }
            }
            else if (sender != singleSender)
            {
                if (isAwaked)
                {
                    sender.PropertyChanged += OnAnyPropertyChanged;
                }

                if (object.ReferenceEquals(singleSender, null))
                {
                    singleSender = sender;
                }
                else
                {
                    // A second distinct sender switches to list mode and moves the held sender
                    // into the list. For example, adding B while A is held gives the list [B, A]
                    // and an empty slot; if awake, both are already subscribed.
                    manyMode = true;
                    manySenders = new List<INotifyPropertyChanged>();
                    manySenders.Add(sender);
                    manySenders.Add(singleSender);
                    singleSender = null;
                }
            }
        }

        protected virtual bool IsTrackablePropertyChanged(object sender, string propertyName)
        {
            return true;
        }

        /// <summary>
        /// Unsubscribes only if Awake ran, which matches AddSender subscribing only then.
        /// </summary>
        protected void RemoveAllSenders()
        {
            if (manyMode)
            {
                if (isAwaked)
                {
                    for (int i = manySenders.Count - 1; i >= 0; i--)
                    {
                        manySenders[i].PropertyChanged -= OnAnyPropertyChanged;
                    }
                }

                manySenders.Clear();
            }
            else if (object.ReferenceEquals(singleSender, null) == false)
            {
                if (isAwaked)
                {
                    singleSender.PropertyChanged -= OnAnyPropertyChanged;
                }

                singleSender = null;
            }
        }

        protected void RemoveSender(object sender)
        {
            RemoveSender(sender as INotifyPropertyChanged);
        }

        protected void RemoveSender(INotifyPropertyChanged sender)
        {
            if (sender == null)
            {
                return;
            }

            if (manyMode)
            {
                int index = manySenders.IndexOf(sender);

                if (index != -1)
                {
                    if (isAwaked)
                    {
                        sender.PropertyChanged -= OnAnyPropertyChanged;
                    }

                    manySenders.RemoveAt(index);
                }
            }
            else if (sender == singleSender)
            {
                if (isAwaked)
                {
                    sender.PropertyChanged -= OnAnyPropertyChanged;
                }

                singleSender = null;
            }
        }

        /// <summary>
        /// The base install runs first, then the new data is tracked; a value that is not
        /// INotifyPropertyChanged adds nothing.
        /// </summary>
        protected override void OnInstall(T value)
        {
            base.OnInstall(value);
            this.AddSender(value as INotifyPropertyChanged);
        }

        /// <summary>
        /// Stops tracking before the base uninstall runs, the reverse of the order in OnInstall.
        /// </summary>
        protected override void OnUninstall(T value)
        {
            RemoveSender(value as INotifyPropertyChanged);
            base.OnUninstall(value);
        }

        private void OnAnyPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Unity's overloaded equality is true here once the component is destroyed while still
            // subscribed; the handler then detaches from the senders and returns without
            // forwarding.
            if (this == null)
            {
                Debug.LogError(string.Format("[UI] Found destroyed listener of type {0}! Listener will be unsubscribed automatically", this.GetType()), this);

                if (manyMode)
                {
                    for (int i = manySenders.Count - 1; i >= 0; i--)
                    {
                        manySenders[i].PropertyChanged -= OnAnyPropertyChanged;
                    }

                    manySenders.Clear();
                }
                else if (sender == singleSender)
                {
                    singleSender.PropertyChanged -= OnAnyPropertyChanged;
                    singleSender = null;
                }

                return;
            }

            // Ignores events from senders that are not currently tracked.
            if (manyMode)
            {
                if (manySenders.Contains(sender as INotifyPropertyChanged) == false)
                {
                    return;
                }
            }
            else if (singleSender != sender)
            {
                return;
            }

            // A null event argument is passed to the filter with an empty property name.
            if (IsTrackablePropertyChanged(sender, e != null ? e.PropertyName : string.Empty))
            {
                this.OnTrackablePropertyChanged(sender, e);
            }
        }

        /// <summary>
        /// The guard keeps a repeated call from subscribing every sender a second time.
        /// </summary>
        protected virtual void Awake()
        {
            if (!this.isAwaked)
            {
                this.isAwaked = true;

                if (manyMode)
                {
                    for (int i = manySenders.Count - 1; i >= 0; i--)
                    {
                        manySenders[i].PropertyChanged += OnAnyPropertyChanged;
                    }
                }
                else if (object.ReferenceEquals(singleSender, null) == false)
                {
                    singleSender.PropertyChanged += OnAnyPropertyChanged;
                }
            }
        }
    }
}
