/*
 * Lists four character classes, with values 0 to 3 by declaration order.
 */
using UnityEngine;

namespace Selrolor.Zombicide
{
    public enum CharacterClassType
    {
        BUTCHER,
        SCOUT,
        HUNTER,
        ASSASSIN
    }

}
