/*
 * Carries an upgrade's end time and its price. ToDictionary writes only the id and the end date as
 * UTC text; UpgradePrice is not part of the output.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Selrolor.Playlive.Entities
{
    public class ItemUpgrade : Entity
    {
        #region Properties

        // UTC.
        public DateTime EndDate { get; set; }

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
