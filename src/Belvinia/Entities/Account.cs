/*
 * Account entity whose email_address, password and fullname live as same-named entries of the
 * inherited dictionary.
 */
using System;

namespace Belvinia.Entities
{
    [Serializable]
    public class Account : DictionaryBasedEntity
    {
        /// <summary>
        /// The parameterless constructor lets generic helpers constrained to new() build accounts
        /// from dictionaries.
        /// </summary>
        public Account() { }

        public string email_address
        {
            get { return this.getValueOrDefault<string>("email_address"); }
            set { this.setValue("email_address", value); }
        }

        // Only sent: the server returns it for temporary accounts only.
        public string password
        {
            get { return this.getValueOrDefault<string>("password"); }
            set { this.setValue("password", value); }
        }

        public string fullname
        {
            get { return this.getValueOrDefault<string>("fullname"); }
            set { this.setValue("fullname", value); }
        }
    }
}
