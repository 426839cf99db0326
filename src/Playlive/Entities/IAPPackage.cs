namespace Selrolor.Playlive.Entities
{
    /// <summary>
    /// Resource of type "IAPPackage": a package bought in an application store (content: store id, added items).
    /// </summary>
    public class IAPPackage : BaseContentResource
    {
    }
}
