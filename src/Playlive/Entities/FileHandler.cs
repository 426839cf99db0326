using System.Collections.Generic;

namespace Selrolor.Playlive.Entities
{
    /// <summary>
    /// Resource of type "File": a file kept by the platform, known by its address.
    /// </summary>
    public class FileHandler : BaseResource
    {
        #region Constants

        public const string FIELD_NAME_FOR_PATH = "path";
        public const string FIELD_NAME_FOR_MIME_TYPE = "mimetype";

        #endregion

        #region Properties

        /// <summary>
        /// Address of the file.
        /// </summary>
        public string Path { get; set; }

        /// <summary>
        /// Mime type of the file.
        /// </summary>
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
