/*
 * Writes the current level's number into the text template, and skips the update while no level is
 * bound.
 */
using UnityEngine;
using Selrolor.Zombicide.Backend.Types;

namespace Selrolor.Zombicide.UI.Weapons.Levels
{
    public class UIWeaponLevelNumber : UITextView<IWeaponLevel>
    {
        public override void Refresh()
        {
            if (null != UIText)
            {
                if (Data == null)
                    return;

                UIText.Format(Data.Number);
            }
        }
    }
}
