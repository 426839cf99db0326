/*
 * Resource that reports "PromotionPackage" as its TypeInFilter, a property Json.NET is told to
 * ignore.
 */
using System;

namespace Belvinia.Entities
{
    [Serializable]
    public class PromotionPackage : Resource
    {
        [Newtonsoft.Json.JsonIgnore]
        public override string TypeInFilter { get { return "PromotionPackage"; } }
    }
}
