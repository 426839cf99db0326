using System;

namespace Belvinia.Entities
{
    /// <summary>
    /// A transaction of a profile (a purchase, a reward...) as the server records it: a relation element whose element is
    /// the profile.
    /// </summary>
    [Serializable]
    public class Transaction : RelationElement
    {
        public Transaction() : base() { }

        [Newtonsoft.Json.JsonIgnore]
        public override string TypeInFilter { get { return "Transaction"; } }
    }
}
