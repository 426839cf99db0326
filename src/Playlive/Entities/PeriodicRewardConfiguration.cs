namespace Selrolor.Playlive.Entities
{
    /// <summary>
    /// Resource of type "PeriodicRewardSettings": a reward claimable again after a period.
    /// </summary>
    public class PeriodicRewardConfiguration : BaseContentResource
    {
    }
}
