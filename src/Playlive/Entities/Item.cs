/*
 * Content resource with no members of its own; its data sits in the inherited content.
 */
namespace Selrolor.Playlive.Entities
{
    public class Item : BaseContentResource
    {
    }
}
