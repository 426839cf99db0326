/*
 * Picks one of four unlock states for a building's level and passes it, with the serialized
 * variants, to the generic switch base. GetValue checks in a fixed order: no building gives
 * locked, a level in inventory gives unlocked, a pending or delivered update trade gives
 * unlocking, and met regular-mode buy requirements for the current update give toUnlcok. Anything
 * else is locked. OnInstall and OnUninstall add and remove the same senders in matching pairs: the
 * level of the "bu_city_hall" building and the shown building's own level.
 */
using Selrolor.Zombicide.Backend;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Tools;
using UnityEngine;


namespace Selrolor.Zombicide.UI.Building {

    [System.Serializable]
    public sealed class UIBuildingLevelUnlockStateVariants : UISwitchVarian<BuildingUnlockState> {
    }

    public class UIBuildingLevelUnlockStateSwitch : UISwitch<IBackendBuilding, BuildingUnlockState> {
        [SerializeField]
        private UIBuildingLevelUnlockStateVariants[] _variants;

        protected override BuildingUnlockState GetValue() {
            if (Data == null) {
                return BuildingUnlockState.locked;
            }
            // The inventory check runs before the trade check, so an owned level reads unlocked
            // whatever its update trade status is.
            if ((Data.Level as IBackendBuildingLevelUpdatable) != null && (Data.Level as IBackendBuildingLevelUpdatable).IsInInventory) {
                return BuildingUnlockState.unlocked;
            }
            IBackendBuildingLevelUpdatable updatable = Data.Level as IBackendBuildingLevelUpdatable;
            // A level that is not updatable gets a default TradeState here, so the status test
            // below never dereferences null.
            TradeState tradeState = updatable?.GetUpdateState() ?? default(TradeState);
            if (tradeState.Status == TradeStatus.Pending || tradeState.Status == TradeStatus.Delivered) {
                return BuildingUnlockState.unlocking;
            }
            // The null check is needed because the previous line lets updatable stay null.
            if (updatable != null && updatable.CurrentUpdate.GetBuyPossibilityState(TradeMode.Regular).IsSatisfiesRequirements) {
                return BuildingUnlockState.toUnlcok;
            }
            return BuildingUnlockState.locked;
        }

        protected override UISwitchVarian<BuildingUnlockState>[] GetVariants() {
            return _variants;
        }

        protected override void OnInstall(IBackendBuilding value) {
            base.OnInstall(value);
            BackendManager manager = BackendManager.Instance;
            // The same lookup is repeated in OnUninstall so that the same level is removed. If the
            // manager or the building is missing, nothing is added for it.
            IBackendBuilding cityHall = manager != null ? manager.Data.Buildings.GetValueSafely("bu_city_hall") : null;
            if (cityHall != null) {
                AddSender(cityHall.Level);
            }
            if (value != null) {
                AddSender(Data.Level);
            }
        }

        protected override void OnUninstall(IBackendBuilding value) {
            base.OnUninstall(value);
            BackendManager manager = BackendManager.Instance;
            IBackendBuilding cityHall = manager != null ? manager.Data.Buildings.GetValueSafely("bu_city_hall") : null;
            if (cityHall != null) {
                RemoveSender(cityHall.Level);
            }
            if (value != null) {
                RemoveSender(Data.Level);
            }
        }
    }
}
