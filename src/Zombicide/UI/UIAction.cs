/*
 * Action base types. The generic one holds a data value whose setter and Dispose both go through
 * Install, so a subclass that overrides Install sees every change, including the reset to default.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

using Selrolor.Zombicide.Tools;
using Selrolor.Zombicide.Types;

namespace Selrolor.Zombicide.UI
{
    public abstract class UIAction : BasicAction, IUIAction
    {
    }

    public abstract class UIAction<T> : UIAction, IDisposable, IUIContainer<T>
    {


        protected T data;

        public T Data
        {
            get { return this.data; }
            set { this.Install(value); }
        }

        public virtual void Dispose()
        {
            this.Install(default(T));
        }

        public virtual void Install(T value)
        {
            this.data = value;
        }
    }
}
