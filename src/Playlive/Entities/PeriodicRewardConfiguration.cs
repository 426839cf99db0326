namespace Selrolor.Playlive.Entities
{
    // Resource type "PeriodicRewardSettings".
    public class PeriodicRewardConfiguration : BaseContentResource
    {
    }
}
