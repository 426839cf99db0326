/*
 * Builds items or any item subtype with the unchanged content-resource parsing.
 */
using Selrolor.Playlive.Entities;

namespace Selrolor.Playlive.EntityFactories
{
    public class ItemFactory<T> : ContentResourceFactory<T> where T : Item, new()
    {
    }
}
