/*
 * Generic resource whose type name comes from its own stored resource_type rather than from a
 * fixed string. Its content is kept as a raw object with no typed wrapper, next to a mimetype and
 * a path. ToDictionary emits these three fields after the common resource fields.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using BestHTTP;

namespace Belvinia.Entities
{
	[Serializable]
	public class CustomResource : Resource
    {
		public object content
        {
			// Returns whatever object is stored under "content", with no conversion, or null when
			// the key is absent.
			get { return dataRepresentation.ContainsKey("content") ? dataRepresentation["content"] : null; }
			set { setValue("content", value); }
        }

        /// <summary>
        /// Resource content mime type.
        /// </summary>
        public string mimetype
        {
            get { return this.getValueOrDefault<string>("mimetype"); }
            set { setValue("mimetype", value); }
        }

        /// <summary>
        /// Link to resource content.
        /// </summary>
        public string path
        {
            get { return this.getValueOrDefault<string>("path"); }
            set { setValue("path", value); }
        }

		#region Abstract implementation

		/// <summary>
		/// Gets resource type in search format.
		/// </summary>
		/// <returns></returns>
		[JsonIgnore]
		public override string TypeInFilter { get { return this.resource_type; } }

        #endregion

		public override Dictionary<string, object> ToDictionary(bool skipNulls)
		{
			// Common resource fields come first; the three custom fields are added after them.
			var res = base.ToDictionary(skipNulls);
			// The raw content object is passed as-is, with no conversion.
			AddValueToDictionary("content", this.content, skipNulls, ref res);
            AddValueToDictionary("mimetype", this.mimetype, skipNulls, ref res);
            AddValueToDictionary("path", this.path, skipNulls, ref res);
            return res;
		}
    }
}
