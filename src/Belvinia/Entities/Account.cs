using System;

namespace Belvinia.Entities
{
    /// <summary>
    /// A player account (the credentials sessions are opened with).
    /// </summary>
    [Serializable]
    public class Account : DictionaryBasedEntity
    {
        public Account() { }

        /// <summary>
        /// Unique email address of the account.
        /// </summary>
        public string email_address
        {
            get { return this.getValueOrDefault<string>("email_address"); }
            set { this.setValue("email_address", value); }
        }

        /// <summary>
        /// Password (only sent, never returned by the server but for temporary accounts).
        /// </summary>
        public string password
        {
            get { return this.getValueOrDefault<string>("password"); }
            set { this.setValue("password", value); }
        }

        /// <summary>
        /// Full name of the player.
        /// </summary>
        public string fullname
        {
            get { return this.getValueOrDefault<string>("fullname"); }
            set { this.setValue("fullname", value); }
        }
    }
}
