using System.Collections.Generic;

namespace Selrolor.Playlive.Entities
{
    /// <summary>
    /// The price of one draw of a gacha, {label: quantity, ...}.
    /// </summary>
    public class DrawPrice : Price
    {
        #region Methods

        /// <summary>
        /// Reads a draw price; null for null.
        /// </summary>
        public static new DrawPrice FromDictionary(IDictionary<string, object> dictionary)
        {
            return dictionary != null ? Fill(new DrawPrice(), dictionary) : null;
        }

        #endregion
    }
}
