/*
 * Wraps a backend record as an entity with a Name and a property dictionary, built either from a
 * BaseResource or from a raw dictionary; either way Properties is never null once construction
 * ends.
 */
using System.Collections.Generic;
using Selrolor.Playlive;
using Selrolor.Zombicide.Backend.Types;
using IEntity = Selrolor.Zombicide.Backend.Types.IEntity;

namespace Selrolor.Zombicide.Backend
{
    public class BackendEntity : BackendId, IEntity
    {
        #region Constants

        const string PROPERTY_KEY_FOR_NAME = "name";

        #endregion

        #region Constructors

        /// <summary>
        /// Passes source.Properties, or null for a null source, on to the next constructor.
        /// </summary>
        public BackendEntity(BaseResource source)
            : this(source, source != null ?
                (IDictionary<string, object>)source.Properties :
                null)
        {
        }

        /// <summary>
        /// Name comes from Description and stays null when source is null.
        /// </summary>
        public BackendEntity(BaseResource source, IDictionary<string, object> properties)
            : base(source)
        {
            if (source != null)
            {
                Name = source.Description;
            }

            Properties = properties ?? new Dictionary<string, object>();
        }

        public BackendEntity(IDictionary<string, object> source)
            : base(source)
        {
            Name = BackendHelpers.GetStringSafely(source, PROPERTY_KEY_FOR_NAME);
            // Keeps the passed dictionary itself, so the name key stays among the properties.
            Properties = source ?? new Dictionary<string, object>();
        }

        #endregion

        #region Properties

        public string Name { get; protected set; }

        public IDictionary<string, object> Properties { get; protected set; }

        #endregion
    }
}
