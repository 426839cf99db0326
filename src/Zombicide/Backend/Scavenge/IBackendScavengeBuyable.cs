/*
 * Gives the scavenge's buyable facet, the mission skip, its own interface type.
 */
using Selrolor.Zombicide.Backend.Types;

namespace Selrolor.Zombicide.Backend.Scavenge
{
    public interface IBackendScavengeBuyable : IBuyable
    {
    }
}
