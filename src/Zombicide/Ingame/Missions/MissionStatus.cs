/*
 * Outcome of a mission: ongoing, succeeded, failed or fled.
 */
namespace Selrolor.Zombicide.Ingame.Missions
{
    public enum MissionStatus
    {
        OnGoing,
        Succseed,
        Failed,
        Flee
    }
}
