using Selrolor.Playlive.Entities;

namespace Selrolor.Playlive.EntityFactories
{
    /// <summary>
    /// Makes PromotionPackage resources (resource type "PromotionPackage").
    /// </summary>
    public class PromotionPackageFactory : ContentResourceFactory<PromotionPackage>
    {
    }
}
