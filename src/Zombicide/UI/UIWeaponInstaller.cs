/*
 * Passes one weapon to child containers at three levels of detail: the weapon itself, its level
 * and its static info. When no weapon is installed, null is passed for each.
 */
using Selrolor.Zombicide.Backend;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Constants;
using UnityEngine;

namespace Selrolor.Zombicide.UI
{
    public class UIWeaponInstaller : UIInstaller<IWeapon>
    {
        public override void Refresh()
        {
            InstallInChildren(this, Data);
            UIContainer<IWeaponLevel>.InstallInChildren(this, Data != null ? Data.Level : null);
            UIContainer<IWeaponStaticInfo>.InstallInChildren(this, Data != null ? Data.StaticInfo : null);
        }
    }
}
