using System;

namespace Belvinia.Entities
{
    /// <summary>
    /// A score with the fields of its profile that were joined (join.profiles).
    /// </summary>
    [Serializable]
    public class Score<TProfile> : Score where TProfile : AbstractProfile, new()
    {
        private TProfile profileInstance;

        public Score() : base() { }

        /// <summary>
        /// The joined profile (null when none was joined).
        /// </summary>
        public TProfile profile
        {
            get
            {
                if (this.profileInstance == null)
                {
                    var d = this.getAsDict("profile");
                    if (d == null) return null;

                    this.profileInstance = new TProfile();
                    this.profileInstance.Data = d;
                }
                return this.profileInstance;
            }
        }
    }
}
