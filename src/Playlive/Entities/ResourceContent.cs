using System.Collections.Generic;

namespace Selrolor.Playlive.Entities
{
    /// <summary>
    /// The content of a typed resource (its "content" field): prices, added items, rewards, settings values, ...
    /// </summary>
    public class ResourceContent : IDictConvertable
    {
        #region Fields

        private readonly IDictionary<string, object> values;

        #endregion

        #region Constructors

        public ResourceContent(IDictionary<string, object> values)
        {
            this.values = values ?? new Dictionary<string, object>();
        }

        #endregion

        #region IDictConvertable

        /// <summary>
        /// Returns the content's fields (the resource's own dictionary, not a copy).
        /// </summary>
        public IDictionary<string, object> ToDictionary()
        {
            return this.values;
        }

        #endregion
    }
}
