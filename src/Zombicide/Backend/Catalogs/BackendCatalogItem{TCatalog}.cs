/*
 * Catalog item that keeps a typed reference to the catalog holding it; the object-based
 * constructor takes the id from the source through BackendId, or uses null when the source is
 * null.
 */
using Selrolor.Zombicide.Backend.Types;

namespace Selrolor.Zombicide.Backend.Catalogs
{
    public class BackendCatalogItem<TCatalog> : BackendCatalogItem, IBackendCatalogItem<TCatalog> where TCatalog : IBackendCatalog
    {
        public BackendCatalogItem(string id, TCatalog parent) : base(id)
        {
            Parent = parent;
        }

        public BackendCatalogItem(object source, TCatalog parent) : this(source != null ? BackendId.GetObjectId(source) : null, parent)
        {
        }

        public TCatalog Parent { get; private set; }
    }
}
