/*
 * Three lock states for a character entry in the tales list.
 */
using UnityEngine;

namespace Selrolor.Zombicide.UI.Tales
{
    public enum UITalesCharacterListItemLockState
    {
        Unavailable,
        Locked,
        Unlocked
    }
}
