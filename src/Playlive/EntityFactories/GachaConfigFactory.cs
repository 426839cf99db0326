/*
 * Builds gacha configs with the unchanged content-resource parsing.
 */
using Selrolor.Playlive.Entities;

namespace Selrolor.Playlive.EntityFactories
{
    public class GachaConfigFactory : ContentResourceFactory<GachaConfig>
    {
    }
}
