using Selrolor.Zombicide.Backend.Types;

namespace Selrolor.Zombicide.Backend.Hospitals
{
    /// <summary>
    /// Healing at once, for a price, of a patient (or of all the patients of the hospital).
    /// </summary>
    public interface IBackendHospitalInstantHeal : IBuyable
    {
    }
}
