/*
 * Offline storage that records which profile owns its data and drops that data when another
 * profile logs in. Initialize first runs the base initialization. It then compares the current
 * profile id with the owner stored under the "$profile" property.
 */
using System.Collections.Generic;
using System.Linq;
using RSG;
using Selrolor.Zombicide.Backend.Profiles;

namespace Selrolor.Zombicide.Backend
{
    // Data of another profile (one wiped since) is dropped on initialization.
    public class BackendOfflineStorageNoPlaylive : BackendOfflineStorage
    {
        private const string PROPERTY_KEY_FOR_PROFILE = "$profile";

        public BackendOfflineStorageNoPlaylive(IBackendProfile profile, BackendFileStorage localStorage)
            : base(null, localStorage, null)
        {
            this.Profile = profile;
        }

        public IBackendProfile Profile { get; private set; }

        public override IPromise Initialize()
        {
            return base.Initialize().Then(() =>
            {
                string profileId = this.Profile != null ? this.Profile.Id : null;
                string owner = BackendHelpers.GetStringSafely(this.Properties, PROPERTY_KEY_FOR_PROFILE);
                // When there is no current profile, there is nothing to compare, so the stored
                // data stays untouched. When the owner matches, the data also stays.
                if (profileId == null || string.Equals(owner, profileId))
                {
                    return Promise.Resolved();
                }

                // When no owner was recorded yet, the existing data is kept and only tagged.
                // Otherwise every current key, the marker included, is passed for removal along
                // with the new marker value.
                string[] removed = owner != null ? this.Properties.Keys.ToArray() : null;
                return this.UpdateProperties(new Dictionary<string, object> { { PROPERTY_KEY_FOR_PROFILE, profileId } }, removed);
            });
        }
    }
}
