using RSG;

namespace Selrolor.Zombicide.Backend.Relations
{
    /// <summary>
    /// The player's relations with other players: the offline build has no platform, hence no relations.
    /// </summary>
    public class BackendRelationsCatalog : IBackendRelationsCatalog
    {
        public bool IsInitialized { get; private set; }

        public IPromise Initialize()
        {
            this.IsInitialized = true;
            return Promise.Resolved();
        }
    }
}
