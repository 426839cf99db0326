/*
 * Declares a settable ICharactersBundle property.
 */
using Selrolor.Zombicide.Backend.Types;
using UnityEngine;

namespace Selrolor.Zombicide
{
    public interface _IUICharactersBundle
    {
        ICharactersBundle CharactersBundle { get; set; }
    }
}
