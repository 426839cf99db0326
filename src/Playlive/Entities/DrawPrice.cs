/*
 * Price subtype whose FromDictionary hides the inherited one so that it returns a DrawPrice,
 * filled by the shared Fill; null gives null.
 */
using System.Collections.Generic;

namespace Selrolor.Playlive.Entities
{
    public class DrawPrice : Price
    {
        #region Methods

        public static new DrawPrice FromDictionary(IDictionary<string, object> dictionary)
        {
            return dictionary != null ? Fill(new DrawPrice(), dictionary) : null;
        }

        #endregion
    }
}
