/*
 * Builds promotion packages with the unchanged content-resource parsing.
 */
using Selrolor.Playlive.Entities;

namespace Selrolor.Playlive.EntityFactories
{
    public class PromotionPackageFactory : ContentResourceFactory<PromotionPackage>
    {
    }
}
