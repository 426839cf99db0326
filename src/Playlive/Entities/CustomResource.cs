/*
 * Resource whose Content is a free-form object rather than a ResourceContent. ToDictionary stores
 * it as is, under the Content key, only when it is not null.
 */
using System.Collections.Generic;

namespace Selrolor.Playlive.Entities
{
    public class CustomResource : BaseResource
    {
        #region Properties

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
