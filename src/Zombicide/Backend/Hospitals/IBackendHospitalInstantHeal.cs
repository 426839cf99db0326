/*
 * Adds no members; it only gives IBuyable a distinct type to match on.
 */
using Selrolor.Zombicide.Backend.Types;

namespace Selrolor.Zombicide.Backend.Hospitals
{
    public interface IBackendHospitalInstantHeal : IBuyable
    {
    }
}
