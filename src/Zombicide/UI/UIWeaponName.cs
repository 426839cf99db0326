/*
 * Displays the weapon's localized name by looking up the "loc_name" property of the static info
 * and passing it to the localization manager. A missing text component or missing data leaves the
 * text unchanged.
 */
using Selrolor.Zombicide.Backend;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Localization;
using UnityEngine;
using UnityEngine.UI;

namespace Selrolor.Zombicide.UI
{
    public class UIWeaponName : UITextView<IWeaponStaticInfo>
    {
        public override void Refresh()
        {
            if (UIText != null)
            {
                if (Data == null)
                {
                    return;
                }

                UIText.Format(LocalizationManager.Localize(BackendHelpers.GetStringSafely(Data.Properties, "loc_name"), null));
            }
        }
    }
}
