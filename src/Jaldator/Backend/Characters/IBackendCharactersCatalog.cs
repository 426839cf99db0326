using System.Collections.Generic;
using System.ComponentModel;
using Selrolor.Jaldator.Backend.Catalogs;
using Selrolor.Jaldator.Backend.Types;

namespace Selrolor.Jaldator.Backend.Characters
{
    public interface IBackendCharactersCatalog : IBackendCatalogGeneric<ICharacter>, IInitializable, ICollection<ICharacter>, INotifyPropertyChanged
    {
        int Count { get; }
        ICharacter GetCharacterByCurrency(string id);
    }
}
