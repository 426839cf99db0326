/*
 * Root of the entities: an Id plus the abstract ToDictionary, which each subclass fills with its
 * own keys.
 */
using System.Collections.Generic;

namespace Selrolor.Playlive
{
    public abstract class Entity : IDictConvertable
    {
        #region Properties

        public string Id { get; set; }

        #endregion

        #region IDictConvertable

        public abstract IDictionary<string, object> ToDictionary();

        #endregion
    }
}
