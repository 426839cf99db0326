using Selrolor.Zombicide.Backend.Catalogs;
using Selrolor.Zombicide.Backend.Types;

namespace Selrolor.Zombicide.Backend.Classes
{
    /// <summary>
    /// Catalog of the classes of survivors and weapons by id.
    /// </summary>
    public interface IBackendClassesCatalog :
        IBackendCatalogGeneric<IClass>,
        IInitializable
    {
    }
}
