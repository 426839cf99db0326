using Selrolor.Playlive.Entities;

namespace Selrolor.Playlive.EntityFactories
{
    /// <summary>
    /// Makes Setting resources (resource type "Setting").
    /// </summary>
    public class SettingFactory : ContentResourceFactory<Setting>
    {
    }
}
