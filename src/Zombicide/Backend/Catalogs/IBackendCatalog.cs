using RSG;
using Selrolor.Zombicide.Backend.Types;

namespace Selrolor.Zombicide.Backend.Catalogs
{
    /// <summary>
    /// A catalog of the backend's data. Catalogs are initialized once the backend's services they read are ready;
    /// a catalog that is filled when it is made (and so does not implement the initialization itself) is initialized
    /// from the start.
    /// </summary>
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
