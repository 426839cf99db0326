namespace Selrolor.Zombicide.Backend.Missions
{
    /// <summary>
    /// What the missions share: the queue their pass operations run in, one after another.
    /// </summary>
    public static class BackendMission
    {
        public static readonly BackendPromisesQueue PromisesQueue = new BackendPromisesQueue();
    }
}
