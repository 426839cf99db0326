/*
 * Declares a settable ICharacterListItem property.
 */
using Selrolor.Zombicide.Backend.Types;
using UnityEngine;

namespace Selrolor.Zombicide
{
    public interface _IUICharacterListItem
    {
        ICharacterListItem CharacterListItem { get; set; }
    }
}
