using System.Collections.Generic;

namespace Selrolor.Playlive
{
    /// <summary>
    /// Base of the Playlive platform entities: an object identified by its id.
    /// </summary>
    public abstract class Entity : IDictConvertable
    {
        #region Properties

        /// <summary>
        /// Platform identifier of the entity.
        /// </summary>
        public string Id { get; set; }

        #endregion

        #region IDictConvertable

        /// <summary>
        /// Returns the entity in its protocol form.
        /// </summary>
        public abstract IDictionary<string, object> ToDictionary();

        #endregion
    }
}
