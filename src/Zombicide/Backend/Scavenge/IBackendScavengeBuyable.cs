using Selrolor.Zombicide.Backend.Types;

namespace Selrolor.Zombicide.Backend.Scavenge
{
    /// <summary>
    /// The skip of the current scavenge mission, bought for a price.
    /// </summary>
    public interface IBackendScavengeBuyable : IBuyable
    {
    }
}
