/*
 * Exposes a string-keyed dictionary of untyped property values.
 */
using System.Collections.Generic;

namespace Selrolor.Zombicide.Backend.Types
{
    public interface IProperties
    {
        IDictionary<string, object> Properties { get; }
    }
}
