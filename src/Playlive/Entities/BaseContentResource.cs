/*
 * Adds a content dictionary to the base resource. The constructor starts with empty content.
 * ToDictionary puts that same content dictionary object under the Content key whenever Content is
 * not null.
 */
using System.Collections.Generic;

namespace Selrolor.Playlive.Entities
{
    public abstract class BaseContentResource : BaseResource
    {
        #region Constructors

        protected BaseContentResource()
        {
            this.Content = new ResourceContent(null);
        }

        #endregion

        #region Properties

        public ResourceContent Content { get; set; }

        #endregion

        #region IDictConvertable

        public override IDictionary<string, object> ToDictionary()
        {
            IDictionary<string, object> result = base.ToDictionary();
            if (this.Content != null)
            {
                result[ResourceFields.Content.Value] = this.Content.ToDictionary();
            }
            return result;
        }

        #endregion
    }
}
