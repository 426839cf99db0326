namespace Selrolor.Playlive.Entities
{
    /// <summary>
    /// Resource of type "ItemPackage": a bundle of items given together (content: added items).
    /// </summary>
    public class ItemPackage : BaseContentResource
    {
    }
}
