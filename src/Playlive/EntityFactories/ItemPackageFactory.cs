using Selrolor.Playlive.Entities;

namespace Selrolor.Playlive.EntityFactories
{
    /// <summary>
    /// Makes ItemPackage resources (resource type "ItemPackage").
    /// </summary>
    public class ItemPackageFactory : ContentResourceFactory<ItemPackage>
    {
    }
}
