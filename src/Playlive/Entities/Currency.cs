namespace Selrolor.Playlive.Entities
{
    /// <summary>
    /// Resource of type "Currency": an item counted as money.
    /// </summary>
    public class Currency : Item
    {
    }
}
