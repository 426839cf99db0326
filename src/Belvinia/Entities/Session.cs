using System;

namespace Belvinia.Entities
{
    /// <summary>
    /// A session opened by a login; its id goes in the Authorization header of the requests.
    /// </summary>
    [Serializable]
    public class Session : DictionaryBasedEntity
    {
        public Session() { }

        /// <summary>
        /// Session unique ID.
        /// </summary>
        public string id
        {
            get { return this.getValueOrDefault<string>("id"); }
            set { this.setValue("id", value); }
        }

        /// <summary>
        /// Application the session was opened for.
        /// </summary>
        public string application_id
        {
            get { return this.getValueOrDefault<string>("application_id"); }
            set { this.setValue("application_id", value); }
        }

        /// <summary>
        /// Account logged in.
        /// </summary>
        public string account_id
        {
            get { return this.getValueOrDefault<string>("account_id"); }
            set { this.setValue("account_id", value); }
        }
    }
}
