using System;
using System.Collections.Generic;
using System.Globalization;

namespace Selrolor.Playlive.Entities
{
    /// <summary>
    /// An upgrade of an inventory item under way: what it cost and when it ends.
    /// </summary>
    public class ItemUpgrade : Entity
    {
        #region Properties

        /// <summary>
        /// When the upgrade ends (UTC).
        /// </summary>
        public DateTime EndDate { get; set; }

        /// <summary>
        /// The price the upgrade was started with.
        /// </summary>
        public UpgradePrice UpgradePrice { get; set; }

        #endregion

        #region IDictConvertable

        public override IDictionary<string, object> ToDictionary()
        {
            return new Dictionary<string, object>
            {
                { "id", this.Id },
                { "end_date", this.EndDate.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ssZ", CultureInfo.InvariantCulture) }
            };
        }

        #endregion
    }
}
