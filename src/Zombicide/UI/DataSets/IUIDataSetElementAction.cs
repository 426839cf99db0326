/*
 * A disposable UI action bound to one data set element view.
 */
using System;

namespace Selrolor.Zombicide.UI.DataSets
{
    public interface IUIDataSetElementAction : IUIAction, IUIContainer<IUIDataSetElementView>, IDisposable
    {
        IUIDataSetElementView Data { get; }
    }
}
