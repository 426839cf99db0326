/*
 * A tradable, identified, notifying item whose quantity can be added, resolving to inventory
 * changes.
 */
using Selrolor.Zombicide.Backend.Inventories;
using RSG;
using System.ComponentModel;

namespace Selrolor.Zombicide.Backend.Types
{
    public interface IAddable :
        ITradable,
        IId,
        INotifyPropertyChanged
    {
        IPromise<IBackendInventoryChanges> Add(int quantity);
    }
}
