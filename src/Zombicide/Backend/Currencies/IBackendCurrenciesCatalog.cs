using System.ComponentModel;
using Selrolor.Zombicide.Backend.Catalogs;
using Selrolor.Zombicide.Backend.Types;

namespace Selrolor.Zombicide.Backend.Currencies
{
    /// <summary>
    /// Catalog of the currencies by id; reports the changes of their counts (the property name is the currency's id).
    /// </summary>
    public interface IBackendCurrenciesCatalog :
        IBackendCatalogGeneric<ICurrency>,
        IInitializable,
        INotifyPropertyChanged
    {
    }
}
