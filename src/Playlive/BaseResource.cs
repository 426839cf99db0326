/*
 * Base of the server resources: it holds their shared metadata and builds their dictionary form
 * with ResourceFields keys. String fields are written only when non-null and IsPublic is always
 * written. Dates are written only when set, as UTC text. Subclasses call base.ToDictionary and
 * then add their own keys.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Selrolor.Playlive
{
    public abstract class BaseResource : Entity, IResource
    {
        #region Constants

        /// <summary>
        /// T and Z are not format specifiers and are copied literally, which is why values are
        /// converted to UTC before formatting.
        /// </summary>
        private const string DATE_TIME_FORMAT = "yyyy-MM-ddTHH:mm:ssZ";

        #endregion

        #region Constructors

        protected BaseResource()
        {
            // Properties starts empty, so ToDictionary writes it unless a caller sets it to null.
            this.Properties = new Dictionary<string, object>();
        }

        #endregion

        #region Properties

        public string Label { get; set; }

        public string Type { get; set; }

        // The display name.
        public string Description { get; set; }

        public IDictionary<string, object> Properties { get; set; }

        // UTC.
        public DateTime Created { get; set; }

        // UTC.
        public DateTime Updated { get; set; }

        public string CreatedBy { get; set; }

        public string ApplicationId { get; set; }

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
            // Written even when false, unlike the string fields.
            result[ResourceFields.IsPublic.Value] = this.IsPublic;
            // default(DateTime) stands for unset, and the key is left out.
            if (this.Created != default(DateTime))
            {
                // A value of Unspecified kind is taken as local time by ToUniversalTime and
                // shifted.
                result[ResourceFields.Created.Value] = this.Created.ToUniversalTime().ToString(DATE_TIME_FORMAT, CultureInfo.InvariantCulture);
            }
            if (this.Updated != default(DateTime))
            {
                result[ResourceFields.Updated.Value] = this.Updated.ToUniversalTime().ToString(DATE_TIME_FORMAT, CultureInfo.InvariantCulture);
            }
            if (this.Properties != null)
            {
                // The live Properties dictionary is stored, so later edits to either one show in
                // both.
                result[ResourceFields.Properties.Value] = this.Properties;
            }
            return result;
        }

        #endregion

        public override string ToString()
        {
            // Doubled braces are literal: type Item and label sword give {Item|sword}.
            return string.Format("{{{0}|{1}}}", this.Type, this.Label);
        }

        private static void AddIfDefined(IDictionary<string, object> dictionary, ResourceFields field, string value)
        {
            // Only null is skipped; an empty string is still written.
            if (value != null)
            {
                dictionary[field.Value] = value;
            }
        }
    }
}
