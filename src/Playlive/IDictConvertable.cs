/*
 * Contract for producing an object's string-keyed dictionary form, which every Entity implements.
 */
using System.Collections.Generic;

namespace Selrolor.Playlive
{
    public interface IDictConvertable
    {
        IDictionary<string, object> ToDictionary();
    }
}
