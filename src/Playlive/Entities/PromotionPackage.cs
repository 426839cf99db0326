namespace Selrolor.Playlive.Entities
{
    /// <summary>
    /// Resource of type "PromotionPackage": an offer of items for a limited time.
    /// </summary>
    public class PromotionPackage : BaseContentResource
    {
    }
}
