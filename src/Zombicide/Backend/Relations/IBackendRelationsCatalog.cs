/*
 * Declares the relations catalog, whose only contract is initialization.
 */
using Selrolor.Zombicide.Backend.Types;

namespace Selrolor.Zombicide.Backend.Relations
{
    public interface IBackendRelationsCatalog :
        IInitializable
    {
    }
}
