/*
 * Wraps the dictionary that holds a content resource's data. A null dictionary is replaced by an
 * empty one, so ToDictionary never returns null.
 */
using System.Collections.Generic;

namespace Selrolor.Playlive.Entities
{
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

        // The resource's own dictionary, not a copy.
        public IDictionary<string, object> ToDictionary()
        {
            return this.values;
        }

        #endregion
    }
}
