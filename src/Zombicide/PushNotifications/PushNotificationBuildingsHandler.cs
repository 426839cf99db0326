/*
 * Keeps a single building-upgrade push notification in step with backend building state. All
 * buildings share one notification alias, and pushedBuildingId records which building the
 * notification currently announces. RefreshPushes rescans every building, while the catalog's
 * PropertyChanged event, whose PropertyName carries a building id, rechecks just that building.
 * Initialize must run before either does anything, and Dispose detaches the handler.
 */
using System;
using System.ComponentModel;
using Selrolor.Zombicide.Backend;
using Selrolor.Zombicide.Backend.Buildings;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Localization;
using Selrolor.Zombicide.Tools;

namespace Selrolor.Zombicide.PushNotifications {
    public class PushNotificationBuildingsHandler : PushNotificationHandler {
        private const string PUSH_ALIAS_ID = "building_upgrade";
        private const string PUSH_MESSAGE_LOC_ID = "lo_og_push_notifications_buildings";

        private IBackendBuildingsCatalog buildings;
        private string pushedBuildingId;

        public override void Initialize() {
            base.Initialize();

            buildings = Singleton<BackendManager>.Instance.Data.Buildings;
            if (buildings == null) {
                return;
            }
            buildings.PropertyChanged += BuildingPropertyChanged;
        }

        public override void RefreshPushes() {
            if (buildings == null) {
                return;
            }

            // Clearing the tracked id makes every pending building look unannounced, so the scan
            // registers afresh; with several pending, each registers under the same alias in turn.
            pushedBuildingId = string.Empty;

            var hasFutureUpdate = false;
            foreach (var building in buildings.Values) {
                hasFutureUpdate = RefreshBuilding(building) || hasFutureUpdate;
            }

            // Example: with building A Pending and B idle, A registers and returns true, so the
            // alias stays; with none Pending, nothing returns true and the alias is unregistered.
            if (!hasFutureUpdate) {
                pushNotificationService.UnregisterNotification(PUSH_ALIAS_ID);
            }
        }

        public override void Dispose() {
            base.Dispose();
            if (buildings == null) {
                return;
            }
            buildings.PropertyChanged -= BuildingPropertyChanged;
        }

        private void BuildingPropertyChanged(object sender, PropertyChangedEventArgs e) {
            if (e == null) {
                return;
            }
            var buildingId = e.PropertyName;
            if (string.IsNullOrEmpty(buildingId)) {
                return;
            }
            var building = buildings.GetValueSafely(buildingId, (IBackendBuilding)null);
            RefreshBuilding(building);
        }

        private bool RefreshBuilding(IBackendBuilding building) {
            if (building == null) {
                return false;
            }
            var buildingId = building.Id;
            var buildingLevelUpdatable = building.Level as IBackendBuildingLevelUpdatable;
            // A building whose level cannot be upgraded counts as unavailable, never Pending.
            var tradeState = buildingLevelUpdatable != null ? buildingLevelUpdatable.GetUpdateState() : TradeState.unavailable;

            // The announced building is no longer Pending, so its notification is withdrawn and
            // the tracked id cleared.
            if (buildingId == pushedBuildingId && tradeState.Status != TradeStatus.Pending) {
                pushedBuildingId = null;
                pushNotificationService.UnregisterNotification(PUSH_ALIAS_ID);
                return true;
            }

            // A newly Pending building takes over the alias, with its localized name formatted
            // into the message and a delay equal to its remaining upgrade time.
            if (pushedBuildingId != buildingId && tradeState.Status == TradeStatus.Pending) {
                pushedBuildingId = buildingId;
                var name = LocalizationManager.Localize(building.StaticInfo.Properties.GetStringSafely("loc_name"), building.StaticInfo.Name);
                pushNotificationService.RegisterNotification(PUSH_ALIAS_ID, String.Format(LocalizationManager.Localize(PUSH_MESSAGE_LOC_ID), name), tradeState.RemainTime);
                return true;
            }

            return false;
        }
    }
}
