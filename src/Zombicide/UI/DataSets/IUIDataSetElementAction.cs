using System;

namespace Selrolor.Zombicide.UI.DataSets
{
    /// <summary>
    /// Generic user interface data set element action: an action of a list item, installed with the item's view
    /// </summary>
    public interface IUIDataSetElementAction : IUIAction, IUIContainer<IUIDataSetElementView>, IDisposable
    {
        /// <summary>
        /// Gets the element view the action belongs to
        /// </summary>
        IUIDataSetElementView Data { get; }
    }
}
