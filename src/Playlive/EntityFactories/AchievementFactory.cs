/*
 * Builds achievements with the unchanged content-resource parsing.
 */
using Selrolor.Playlive.Entities;

namespace Selrolor.Playlive.EntityFactories
{
    public class AchievementFactory : ContentResourceFactory<Achievement>
    {
    }
}
