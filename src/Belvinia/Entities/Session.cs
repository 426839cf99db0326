/*
 * Session entity whose id, application_id and account_id are kept in the base dictionary under
 * keys of the same names. PlayliveService requires a non-empty id before most requests and takes
 * application_id for request paths.
 */
using System;

namespace Belvinia.Entities
{
    // Its id goes in the Authorization header of the requests.
    [Serializable]
    public class Session : DictionaryBasedEntity
    {
        public Session() { }

        public string id
        {
            get { return this.getValueOrDefault<string>("id"); }
            set { this.setValue("id", value); }
        }

        public string application_id
        {
            get { return this.getValueOrDefault<string>("application_id"); }
            set { this.setValue("application_id", value); }
        }

        public string account_id
        {
            get { return this.getValueOrDefault<string>("account_id"); }
            set { this.setValue("account_id", value); }
        }
    }
}
