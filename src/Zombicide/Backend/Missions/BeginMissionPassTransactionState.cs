/*
 * Holds a single mutable flag that records whether a mission pass transaction has begun.
 */
namespace Selrolor.Zombicide.Backend.Missions
{
    public class BeginMissionPassTransactionState
    {
        public bool isTransactionBegun;
    }
}
