// Stand-in for Unity's social platform API (UnityEngine.Social and UnityEngine.SocialPlatforms):
// there is no game service here, so the local user is never authenticated.
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public static class Social
    {
        static readonly ILocalUser user = new LocalUser();

        public static ILocalUser localUser { get { return user; } }

        sealed class LocalUser : ILocalUser
        {
            public string id { get { return ""; } }
            public bool authenticated { get { return false; } }
        }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface IUserProfile
    {
        string id { get; }
    }

    public interface ILocalUser : IUserProfile
    {
        bool authenticated { get; }
    }
}
