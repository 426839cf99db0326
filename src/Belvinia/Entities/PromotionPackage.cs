using System;

namespace Belvinia.Entities
{
    /// <summary>
    /// A promotion resource, named by its label in a purchase.
    /// </summary>
    [Serializable]
    public class PromotionPackage : Resource
    {
        [Newtonsoft.Json.JsonIgnore]
        public override string TypeInFilter { get { return "PromotionPackage"; } }
    }
}
