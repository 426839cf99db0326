/*
 * Characters catalog that works as a string-keyed generic catalog and as a plain collection,
 * initializes itself, notifies changes and finds a character by currency id.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Selrolor.Zombicide.Backend.Catalogs;
using Selrolor.Zombicide.Backend.Types;

namespace Selrolor.Zombicide.Backend.Characters
{
    public interface IBackendCharactersCatalog : IBackendCatalogGeneric<ICharacter>, IInitializable, ICollection<ICharacter>, INotifyPropertyChanged
    {
        int Count { get; }
        ICharacter GetCharacterByCurrency(string id);
    }
}
