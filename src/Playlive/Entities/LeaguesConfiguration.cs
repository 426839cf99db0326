namespace Selrolor.Playlive.Entities
{
    /// <summary>
    /// Resource of type "LeaguesConfiguration": the settings of the application's leagues.
    /// </summary>
    public class LeaguesConfiguration : BaseContentResource
    {
    }
}
