namespace Selrolor.Zombicide.Backend.Missions
{
    /// <summary>
    /// State of the beginning of a mission pass: whether a pass transaction (the reward cards) was begun, or the mission
    /// only ended (failed).
    /// </summary>
    public class BeginMissionPassTransactionState
    {
        public bool isTransactionBegun;
    }
}
