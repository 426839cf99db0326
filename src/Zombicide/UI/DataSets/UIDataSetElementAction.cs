/*
 * Base for actions bound to one element of a data set. The Data setter forwards to Install, so
 * subclasses override Install to react to a new element, and Dispose unbinds by installing null.
 */
using JetBrains.Annotations;
using UnityEngine;

namespace Selrolor.Zombicide.UI.DataSets
{
    public abstract class UIDataSetElementAction : UIAction, IUIDataSetElementAction
    {
        public IUIDataSetElementView Data { get { return this.data; } set { Install(value); } }

        private IUIDataSetElementView data;

        protected UIDataSetElementAction()
        {

        }

        [PublicAPI]
        public virtual void Dispose()
        {
            Install(null);
        }

        public virtual void Install(IUIDataSetElementView value)
        {
            this.data = value;
        }
    }
}
