namespace Selrolor.Playlive.Entities
{
    /// <summary>
    /// Resource of type "Achievement": a goal with its requirement and rewards.
    /// </summary>
    public class Achievement : BaseContentResource
    {
    }
}
