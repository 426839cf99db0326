using Selrolor.Playlive.Entities;

namespace Selrolor.Playlive.EntityFactories
{
    /// <summary>
    /// Makes LeaguesConfiguration resources (resource type "LeaguesConfiguration").
    /// </summary>
    public class LeaguesConfigurationFactory : ContentResourceFactory<LeaguesConfiguration>
    {
    }
}
