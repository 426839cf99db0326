/*
 * Declares the spawn decks catalog as an initializable generic catalog of spawn decks.
 */
using Selrolor.Zombicide.Backend.Catalogs;
using Selrolor.Zombicide.Backend.Types;

namespace Selrolor.Zombicide.Backend.SpawnDecks
{
    public interface IBackendSpawnDecksCatalog :
        IBackendCatalogGeneric<ISpawnDeck>,
        IInitializable
    {
    }
}
