/*
 * Something that initializes asynchronously and reports whether initialization has completed.
 */
using Selrolor.Zombicide.Constants;
using RSG;

namespace Selrolor.Zombicide.Backend.Types
{
    public interface IInitializable
    {
        bool IsInitialized { get; }

        IPromise Initialize();
    }
}
