using RSG;

namespace Selrolor.Zombicide.Backend.Relations
{
    // The offline build has no platform, hence no relations.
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
