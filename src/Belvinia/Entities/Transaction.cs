/*
 * Relation element that reports "Transaction" as its TypeInFilter, a computed property Json.NET is
 * told to ignore.
 */
using System;

namespace Belvinia.Entities
{
    [Serializable]
    public class Transaction : RelationElement
    {
        public Transaction() : base() { }

        [Newtonsoft.Json.JsonIgnore]
        public override string TypeInFilter { get { return "Transaction"; } }
    }
}
