using System.ComponentModel;
using Selrolor.Zombicide.Backend.Catalogs;

namespace Selrolor.Zombicide.Backend.Types
{
    /// <summary>
    /// Catalog of the camp's buildings by id.
    /// </summary>
    public interface IBackendBuildingsCatalog :
        IBackendCatalogGeneric<IBackendBuilding>,
        IInitializable,
        INotifyPropertyChanged
    {
    }
}
