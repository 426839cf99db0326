/*
 * Chooses a visual variant for one update-limit entry based on that entry's state. The serialized
 * variants array supplies the choices to the generic switch, and the bound entry's State is the
 * value it switches on.
 */
using System;

namespace Selrolor.Zombicide.UI.Weapons
{

    /// <summary>
    /// A concrete, serializable subclass of the generic variant type, so that arrays of it can be
    /// serialized by Unity.
    /// </summary>
    [Serializable]
    public sealed class UIWeaponLevelUpdateLimitStateSwitchVariants : UISwitchVarian<UIWeaponLevelUpdateLimitData.LimitState>
    {
    }

    public class UIWeaponLevelUpdateLimitStateSwitch : UISwitch<UIWeaponLevelUpdateLimitData, UIWeaponLevelUpdateLimitData.LimitState>
    {

        [UnityEngine.SerializeField]
        private UIWeaponLevelUpdateLimitStateSwitchVariants[] _variants = null;

        protected override UIWeaponLevelUpdateLimitData.LimitState GetValue()
        {
            return Data.State;
        }

        protected override UISwitchVarian<UIWeaponLevelUpdateLimitData.LimitState>[] GetVariants()
        {
            return _variants;
        }
    }
}
