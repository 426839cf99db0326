/*
 * Overrides the base Dual-stat check completely. Availability depends only on a level being
 * installed and on the parent hands controller reporting dual weapons activated.
 */
namespace Selrolor.Zombicide.UI
{
    using Selrolor.Zombicide.Ingame.UI;
    using UnityEngine;

    public class UIWeaponDualWeaponPropertyAvailabilityWhenDualActive : UIWeaponDualWeaponPropertyAvailability
    {
        [SerializeField]
        private UICharacterHandsController handItems;

        protected override bool GetAvailability()
        {
            if (Data == null)
            {
                return false;
            }

            if (handItems == null)
            {
                handItems = GetComponentInParent<UICharacterHandsController>();
            }

            // The level's own Dual stat is not consulted; a missing controller gives false.
            return handItems != null && handItems.IsDualWeaponActivated;
        }
    }
}
