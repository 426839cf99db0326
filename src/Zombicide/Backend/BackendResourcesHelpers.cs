using Selrolor.Playlive;
using Selrolor.Zombicide.Backend.Resources;

namespace Selrolor.Zombicide.Backend
{
    /// <summary>
    /// Reading the resources catalog.
    /// </summary>
    public static class BackendResourcesHelpers
    {
        /// <summary>
        /// The resource of a label when it is of the type asked; null otherwise.
        /// </summary>
        public static T GetCatalogResource<T>(this IBackendResourcesCatalog resources, string label) where T : BaseResource
        {
            BaseResource resource;
            return resources != null && label != null && resources.TryGetValue(label, out resource) ? resource as T : null;
        }
    }
}
