namespace Selrolor.Playlive.Entities
{
    /// <summary>
    /// Resource of type "Setting": a set of values configuring the application.
    /// </summary>
    public class Setting : BaseContentResource
    {
    }
}
