using System.Collections.Generic;

namespace Selrolor.Playlive.Entities
{
    /// <summary>
    /// A resource of a type defined by the application (any resource type the SDK has no class for); its content is kept as read.
    /// </summary>
    public class CustomResource : BaseResource
    {
        #region Properties

        /// <summary>
        /// Content of the resource as read (usually a dictionary).
        /// </summary>
        public object Content { get; set; }

        #endregion

        #region IDictConvertable

        public override IDictionary<string, object> ToDictionary()
        {
            IDictionary<string, object> result = base.ToDictionary();
            if (this.Content != null)
            {
                result[ResourceFields.Content.Value] = this.Content;
            }
            return result;
        }

        #endregion
    }
}
