/*
 * Reads the player's name from the profile of the shared backend manager on every access. It
 * returns an empty string when the manager, its data, the profile or the name is missing.
 */
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Tools;

namespace Selrolor.Zombicide.Backend.Players
{
    public class BackendPlayer : IPlayer
    {
        private const string PROFILE_KEY_FOR_NAME = "name";

        public string Name
        {
            get
            {
                BackendManager manager = Singleton<BackendManager>.Instance;
                var profile = manager != null && manager.Data != null ? manager.Data.PlayerProfile : null;
                return (profile != null ? BackendHelpers.GetStringSafely(profile.Properties, PROFILE_KEY_FOR_NAME) : null) ?? string.Empty;
            }
        }
    }
}
