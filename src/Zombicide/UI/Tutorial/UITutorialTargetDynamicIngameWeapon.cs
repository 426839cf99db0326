/*
 * Tutorial target whose id is the weapon's Hand value as text, or an empty string when no weapon
 * is given.
 */
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.UI.Tutorial;
using UnityEngine;

namespace Selrolor.Zombicide.UI.Tutorial
{
    public class UITutorialTargetDynamicIngameWeapon : UITutorialTarget<ICharacterWeapon>
    {
        protected override string GetId(ICharacterWeapon value)
        {
            return (value != null) ? value.Hand.ToString() : string.Empty;
        }
    }
}
