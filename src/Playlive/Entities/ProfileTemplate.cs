namespace Selrolor.Playlive.Entities
{
    /// <summary>
    /// Resource of type "ProfileTemplate": the initial values of a player profile; its content is the template itself.
    /// </summary>
    public class ProfileTemplate : CustomResource
    {
        /// <summary>
        /// Resource type name of profile templates.
        /// </summary>
        public const string RESOURCE_TYPE = "ProfileTemplate";
    }
}
