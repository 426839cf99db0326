/*
 * Custom resource marked by RESOURCE_TYPE, which CustomResourceFactory matches to build this
 * class.
 */
namespace Selrolor.Playlive.Entities
{
    public class ProfileTemplate : CustomResource
    {
        public const string RESOURCE_TYPE = "ProfileTemplate";
    }
}
