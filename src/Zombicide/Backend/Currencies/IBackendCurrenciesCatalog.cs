using System.ComponentModel;
using Selrolor.Zombicide.Backend.Catalogs;
using Selrolor.Zombicide.Backend.Types;

namespace Selrolor.Zombicide.Backend.Currencies
{
    // PropertyChanged names the currency whose count changed.
    public interface IBackendCurrenciesCatalog :
        IBackendCatalogGeneric<ICurrency>,
        IInitializable,
        INotifyPropertyChanged
    {
    }
}
