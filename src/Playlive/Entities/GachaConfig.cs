namespace Selrolor.Playlive.Entities
{
    /// <summary>
    /// Resource of type "GachaConfig": a random draw with its prices and the items it draws from.
    /// </summary>
    public class GachaConfig : BaseContentResource
    {
    }
}
