/*
 * When a backend building is installed, finds the matching camp building through the injected
 * CampBuildings, going from the building's Id to a ConstantsBuildings entry, and hooks this
 * event's Execute to the first Button under it, inactive ones included, so a click on it fires the
 * event.
 */
using Selrolor.Zombicide.Backend;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Camp;
using Selrolor.Zombicide.Constants;
using Selrolor.Zombicide.UI.Buildings;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace Selrolor.Zombicide
{
    public class UIBuildingOnInCampSelectedEvent : UI.UIEvent<IBackendBuilding>
    {
        [Inject]
        private CampBuildings _campBuildings;

        public UIBuildingOnInCampSelectedEvent() { }

        protected override void OnInstall(IBackendBuilding value)
        {
            if (_campBuildings != null && value != null)
            {
                var building = _campBuildings.GetCampBuildingByID(ConstantsBuildings.GetBuildingById(value.Id));
                var button = building != null ? building.GetComponentInChildren<Button>(true) : null;
                if (button != null)
                {
                    // Removing before adding keeps a single listener when the same building is
                    // installed again.
                    button.onClick.RemoveListener(Execute);
                    button.onClick.AddListener(Execute);
                }
            }

            // The base install runs even when no camp building or button was found.
            base.OnInstall(value);
        }
    }
}
