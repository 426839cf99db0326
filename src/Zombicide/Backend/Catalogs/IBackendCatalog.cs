using RSG;
using Selrolor.Zombicide.Backend.Types;

namespace Selrolor.Zombicide.Backend.Catalogs
{
    // A catalog filled when it is made is initialized from the start.
    public interface IBackendCatalog : IInitializable
    {
        bool IInitializable.IsInitialized
        {
            get { return true; }
        }

        IPromise IInitializable.Initialize()
        {
            return Promise.Resolved();
        }
    }
}
