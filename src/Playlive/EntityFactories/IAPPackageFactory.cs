using Selrolor.Playlive.Entities;

namespace Selrolor.Playlive.EntityFactories
{
    /// <summary>
    /// Makes IAPPackage resources (resource type "IAPPackage").
    /// </summary>
    public class IAPPackageFactory : ContentResourceFactory<IAPPackage>
    {
    }
}
