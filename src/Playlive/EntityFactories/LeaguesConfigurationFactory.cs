/*
 * Builds league configurations with the unchanged content-resource parsing.
 */
using Selrolor.Playlive.Entities;

namespace Selrolor.Playlive.EntityFactories
{
    public class LeaguesConfigurationFactory : ContentResourceFactory<LeaguesConfiguration>
    {
    }
}
