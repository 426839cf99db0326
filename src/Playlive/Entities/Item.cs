namespace Selrolor.Playlive.Entities
{
    /// <summary>
    /// Resource of type "Item": something a player can hold in an inventory (content: prices, added items, ...).
    /// </summary>
    public class Item : BaseContentResource
    {
    }
}
