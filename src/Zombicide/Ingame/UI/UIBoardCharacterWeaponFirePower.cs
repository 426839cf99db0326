/*
 * Board-specific subclass of the weapon fire power view that adds no behavior of its own.
 */
using UnityEngine;
using TMPro;

using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Constants;
using Selrolor.Zombicide.UI;

namespace Selrolor.Zombicide.Ingame.UI
{
    public class UIBoardCharacterWeaponFirePower : UICharacterWeaponFirePower
    {

    }
}
