/*
 * Declares a settable ICharacter property.
 */
using Selrolor.Zombicide.Backend.Types;
using UnityEngine;

namespace Selrolor.Zombicide {
    public interface _IUICharacter {
        ICharacter Character { get; set; }
    }
}
