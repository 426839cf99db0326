using System.Collections.Generic;

namespace Selrolor.Playlive.Entities
{
    /// <summary>
    /// Base of the typed resources that carry a <see cref="ResourceContent"/>.
    /// </summary>
    public abstract class BaseContentResource : BaseResource
    {
        #region Constructors

        protected BaseContentResource()
        {
            this.Content = new ResourceContent(null);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Content of the resource.
        /// </summary>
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
