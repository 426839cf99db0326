/*
 * Resource that adds a path and a MIME type. ToDictionary writes both keys on top of the base
 * fields, even when their values are null.
 */
using System.Collections.Generic;

namespace Selrolor.Playlive.Entities
{
    public class FileHandler : BaseResource
    {
        #region Constants

        public const string FIELD_NAME_FOR_PATH = "path";
        public const string FIELD_NAME_FOR_MIME_TYPE = "mimetype";

        #endregion

        #region Properties

        public string Path { get; set; }

        public string MimeType { get; set; }

        #endregion

        #region IDictConvertable

        public override IDictionary<string, object> ToDictionary()
        {
            IDictionary<string, object> result = base.ToDictionary();
            result[FIELD_NAME_FOR_PATH] = this.Path;
            result[FIELD_NAME_FOR_MIME_TYPE] = this.MimeType;
            return result;
        }

        #endregion
    }
}
