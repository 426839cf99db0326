/*
 * Reports available when any unhidden weapon in the backend manager's data has the level ID given
 * in weaponLevel. The installed catalog is never read; Install only triggers an immediate Refresh
 * so the result is updated.
 */
using System.Linq;
using Selrolor.Zombicide.Backend.Weapons;
using Selrolor.Zombicide.Backend;
using Selrolor.Zombicide.Tools;
using UnityEngine;

namespace Selrolor.Zombicide.UI
{
    public class UIWeaponSpecificLevelAvailability : UIAvailability<IBackendWeaponsCatalog>
    {
        [SerializeField]
        private string weaponLevel;

        public override void Install(IBackendWeaponsCatalog value)
        {
            base.Install(value);
            this.Refresh();
        }

        protected override bool GetAvailability()
        {
            // Any missing link in the backend manager, its data or its weapons makes the result
            // unavailable.
            if (null == Singleton<BackendManager>.Instance || null == Singleton<BackendManager>.Instance.Data || null == Singleton<BackendManager>.Instance.Data.Weapons)
            {
                return false;
            }
            return Singleton<BackendManager>.Instance.Data.Weapons.GetUnhidedWeapons().Any(weapon => weapon.Level.Id == weaponLevel);
        }
    }

}
