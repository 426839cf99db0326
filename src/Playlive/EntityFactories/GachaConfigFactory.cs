using Selrolor.Playlive.Entities;

namespace Selrolor.Playlive.EntityFactories
{
    /// <summary>
    /// Makes GachaConfig resources (resource type "GachaConfig").
    /// </summary>
    public class GachaConfigFactory : ContentResourceFactory<GachaConfig>
    {
    }
}
