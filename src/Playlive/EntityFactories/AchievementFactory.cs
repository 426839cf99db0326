using Selrolor.Playlive.Entities;

namespace Selrolor.Playlive.EntityFactories
{
    /// <summary>
    /// Makes Achievement resources (resource type "Achievement").
    /// </summary>
    public class AchievementFactory : ContentResourceFactory<Achievement>
    {
    }
}
