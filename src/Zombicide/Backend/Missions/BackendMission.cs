/*
 * Exposes one static promises queue, created once with the class and shared by every caller.
 */
namespace Selrolor.Zombicide.Backend.Missions
{
    public static class BackendMission
    {
        public static readonly BackendPromisesQueue PromisesQueue = new BackendPromisesQueue();
    }
}
