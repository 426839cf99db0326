/*
 * Builds item packages with the unchanged content-resource parsing.
 */
using Selrolor.Playlive.Entities;

namespace Selrolor.Playlive.EntityFactories
{
    public class ItemPackageFactory : ContentResourceFactory<ItemPackage>
    {
    }
}
