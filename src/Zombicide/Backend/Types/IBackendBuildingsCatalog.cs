/*
 * Catalog of backend buildings that is also initializable and raises property changes.
 */
using System.ComponentModel;
using Selrolor.Zombicide.Backend.Catalogs;

namespace Selrolor.Zombicide.Backend.Types
{
    public interface IBackendBuildingsCatalog :
        IBackendCatalogGeneric<IBackendBuilding>,
        IInitializable,
        INotifyPropertyChanged
    {
    }
}
