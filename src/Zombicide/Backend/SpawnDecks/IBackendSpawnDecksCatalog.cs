using Selrolor.Zombicide.Backend.Catalogs;
using Selrolor.Zombicide.Backend.Types;

namespace Selrolor.Zombicide.Backend.SpawnDecks
{
    /// <summary>
    /// Catalog of the zombies' spawn decks of the missions by id.
    /// </summary>
    public interface IBackendSpawnDecksCatalog :
        IBackendCatalogGeneric<ISpawnDeck>,
        IInitializable
    {
    }
}
