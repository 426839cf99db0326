using System;
using System.Collections.Generic;
using System.Globalization;

namespace Selrolor.Playlive
{
    /// <summary>
    /// Base of the Playlive resources: the fields every resource has (id, label, resource type, description, properties, dates, owner).
    /// </summary>
    public abstract class BaseResource : Entity, IResource
    {
        #region Constants

        private const string DATE_TIME_FORMAT = "yyyy-MM-ddTHH:mm:ssZ";

        #endregion

        #region Constructors

        protected BaseResource()
        {
            this.Properties = new Dictionary<string, object>();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Unique label of the resource in its application.
        /// </summary>
        public string Label { get; set; }

        /// <summary>
        /// Resource type name ("Item", "Currency", "Setting", ...).
        /// </summary>
        public string Type { get; set; }

        /// <summary>
        /// Description (the display name) of the resource.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Free properties of the resource.
        /// </summary>
        public IDictionary<string, object> Properties { get; set; }

        /// <summary>
        /// Creation time (UTC).
        /// </summary>
        public DateTime Created { get; set; }

        /// <summary>
        /// Last update time (UTC).
        /// </summary>
        public DateTime Updated { get; set; }

        /// <summary>
        /// Account that created the resource.
        /// </summary>
        public string CreatedBy { get; set; }

        /// <summary>
        /// Application the resource belongs to.
        /// </summary>
        public string ApplicationId { get; set; }

        /// <summary>
        /// Whether the resource is visible to the application's players.
        /// </summary>
        public bool IsPublic { get; set; }

        #endregion

        #region IDictConvertable

        public override IDictionary<string, object> ToDictionary()
        {
            var result = new Dictionary<string, object>();
            AddIfDefined(result, ResourceFields.Id, this.Id);
            AddIfDefined(result, ResourceFields.Label, this.Label);
            AddIfDefined(result, ResourceFields.Type, this.Type);
            AddIfDefined(result, ResourceFields.Description, this.Description);
            AddIfDefined(result, ResourceFields.CreatedBy, this.CreatedBy);
            AddIfDefined(result, ResourceFields.ApplicationId, this.ApplicationId);
            result[ResourceFields.IsPublic.Value] = this.IsPublic;
            if (this.Created != default(DateTime))
            {
                result[ResourceFields.Created.Value] = this.Created.ToUniversalTime().ToString(DATE_TIME_FORMAT, CultureInfo.InvariantCulture);
            }
            if (this.Updated != default(DateTime))
            {
                result[ResourceFields.Updated.Value] = this.Updated.ToUniversalTime().ToString(DATE_TIME_FORMAT, CultureInfo.InvariantCulture);
            }
            if (this.Properties != null)
            {
                result[ResourceFields.Properties.Value] = this.Properties;
            }
            return result;
        }

        #endregion

        public override string ToString()
        {
            return string.Format("{{{0}|{1}}}", this.Type, this.Label);
        }

        private static void AddIfDefined(IDictionary<string, object> dictionary, ResourceFields field, string value)
        {
            if (value != null)
            {
                dictionary[field.Value] = value;
            }
        }
    }
}
