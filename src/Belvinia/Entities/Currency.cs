/*
 * Currency resource: an Item that only changes TypeInFilter to "Currency" and otherwise keeps
 * Item's content, prices and serialization.
 */
using Belvinia.Entities;
using System;

namespace Belvinia.Entities
{
	/// <summary>
	/// Currency model
	/// </summary>
	[Serializable]
	public class Currency : Item
    {
        #region Abstract implementation

        [Newtonsoft.Json.JsonIgnore]
        public override string TypeInFilter { get { return "Currency"; } }
        #endregion
    }
}
