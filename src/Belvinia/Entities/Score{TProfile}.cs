/*
 * Adds a typed profile view to Score. The view is built lazily from the nested "profile"
 * dictionary and cached in profileInstance, so repeated reads return the same TProfile.
 */
using System;

namespace Belvinia.Entities
{
    [Serializable]
    public class Score<TProfile> : Score where TProfile : AbstractProfile, new()
    {
        private TProfile profileInstance;

        public Score() : base() { }

        // Null unless the query joined profiles (join.profiles).
        public TProfile profile
        {
            get
            {
                if (this.profileInstance == null)
                {
                    var d = this.getAsDict("profile");
                    // When the key is missing nothing is cached, so later reads look for it again.
                    if (d == null) return null;

                    this.profileInstance = new TProfile();
                    this.profileInstance.Data = d;
                }
                return this.profileInstance;
            }
        }
    }
}
