using Selrolor.Playlive.Entities;

namespace Selrolor.Playlive.EntityFactories
{
    /// <summary>
    /// Makes items and item classes (<see cref="Item"/> for resource type "Item", <see cref="Currency"/> for "Currency").
    /// </summary>
    public class ItemFactory<T> : ContentResourceFactory<T> where T : Item, new()
    {
    }
}
