/*
 * Read-only view of a resource's id, label, type and properties, implemented by BaseResource.
 */
using System.Collections.Generic;

namespace Selrolor.Playlive
{
    public interface IResource
    {
        string Id { get; }

        string Label { get; }

        string Type { get; }

        IDictionary<string, object> Properties { get; }
    }
}
