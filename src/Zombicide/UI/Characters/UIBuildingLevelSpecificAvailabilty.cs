/*
 * Available only when GetLastPartOfString, applied to the level's id with "_", returns the same
 * text as the serialized _number.
 */
using Selrolor.Zombicide.Backend;
using Selrolor.Zombicide.Backend.Types;
using UnityEngine;


namespace Selrolor.Zombicide.UI.Characters {

    public class UIBuildingLevelSpecificAvailabilty : UIAvailability<IBackendBuildingLevel> {
        [SerializeField]
        private int _number;

        protected override bool GetAvailability() {
            return Data != null && Data.Id.GetLastPartOfString("_") == _number.ToString();
        }
    }
}
