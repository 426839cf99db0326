using System.Collections.Generic;

namespace Selrolor.Playlive
{
    /// <summary>
    /// A Playlive resource: a piece of the application's static data, known by its label and its resource type.
    /// </summary>
    public interface IResource
    {
        /// <summary>
        /// Platform identifier of the resource.
        /// </summary>
        string Id { get; }

        /// <summary>
        /// Unique label of the resource in its application.
        /// </summary>
        string Label { get; }

        /// <summary>
        /// Resource type name ("Item", "Currency", "Setting", ...).
        /// </summary>
        string Type { get; }

        /// <summary>
        /// Free properties of the resource.
        /// </summary>
        IDictionary<string, object> Properties { get; }
    }
}
