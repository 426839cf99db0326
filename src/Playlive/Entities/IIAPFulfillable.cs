namespace Selrolor.Playlive.Entities
{
    /// <summary>
    /// A store purchase validated by the platform, whose content is to be delivered to the player.
    /// </summary>
    public interface IIAPFulfillable
    {
    }
}
