/*
 * Fetches a labelled resource from a catalog as type T. It returns null when the catalog or label
 * is null, the label is missing, or the resource is another type.
 */
using Selrolor.Playlive;
using Selrolor.Zombicide.Backend.Resources;

namespace Selrolor.Zombicide.Backend
{
    public static class BackendResourcesHelpers
    {
        public static T GetCatalogResource<T>(this IBackendResourcesCatalog resources, string label) where T : BaseResource
        {
            BaseResource resource;
            return resources != null && label != null && resources.TryGetValue(label, out resource) ? resource as T : null;
        }
    }
}
