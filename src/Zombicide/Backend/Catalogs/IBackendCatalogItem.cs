/*
 * Declares a marker interface for catalog entries, adding no members beyond IId.
 */
using Selrolor.Zombicide.Backend.Types;

namespace Selrolor.Zombicide.Backend.Catalogs
{
    public interface IBackendCatalogItem : IId
    {
    }
}
