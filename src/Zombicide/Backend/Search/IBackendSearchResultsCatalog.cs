/*
 * Initializable catalog of search results with a lookup that returns a result string for an id.
 */
using Selrolor.Zombicide.Backend.Catalogs;
using Selrolor.Zombicide.Backend.Types;

namespace Selrolor.Zombicide.Backend.Search
{
    public interface IBackendSearchResultsCatalog :
        IBackendCatalogGeneric<ISearchResult>,
        IInitializable
    {
        string GetSearchResultForId(string id);
    }
}
