using Selrolor.Zombicide.Backend.Types;

namespace Selrolor.Zombicide.Backend.Relations
{
    /// <summary>
    /// The player's relations with other players on the platform; the offline build has none.
    /// </summary>
    public interface IBackendRelationsCatalog :
        IInitializable
    {
    }
}
