using Selrolor.Playlive;
using System.Collections.Generic;

namespace Selrolor.Zombicide.Backend.Missions
{
    /// <summary>
    /// Also convertible to a dictionary through IDictConvertable.
    /// </summary>
    public interface IBackendMissionPassSettings : IDictConvertable
    {
        /// <summary>
        /// A list of added items (essentially the rewards). The key is the inventory item
        /// identifier, the value is the amount.
        /// </summary>
        IDictionary<string, int> AddedItems { get; }
    }
}
