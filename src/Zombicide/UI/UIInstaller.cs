/*
 * Container that pushes its Data into every container of the same type beneath it, both when the
 * value changes and at Start.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Selrolor.Zombicide.UI
{
    public class UIInstaller<T> : UIContainer<T>, IUIRefreshable
    {
        public override void Install(T value)
        {
            // NOTE: !changed
            if (EqualityComparer<T>.Default.Equals(value, this.Data))
            {
                return;
            }

            base.Install(value);
            this.Refresh();
        }

        /// <summary>
        /// This component is in that list too, but its own Install sees an equal value and returns.
        /// </summary>
        public virtual void Refresh()
        {
            UIContainer<T>.InstallInChildren(this.gameObject, this.Data);
        }

        private void Start()
        {
            this.Refresh();
        }
    }
}
