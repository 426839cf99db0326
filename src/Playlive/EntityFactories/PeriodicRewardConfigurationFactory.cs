using Selrolor.Playlive.Entities;

namespace Selrolor.Playlive.EntityFactories
{
    /// <summary>
    /// Makes PeriodicRewardConfiguration resources (resource type "PeriodicRewardSettings").
    /// </summary>
    public class PeriodicRewardConfigurationFactory : ContentResourceFactory<PeriodicRewardConfiguration>
    {
    }
}
