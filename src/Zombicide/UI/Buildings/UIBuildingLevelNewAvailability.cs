/*
 * Reports a level as new only when its number rose since the previous check. For example, 3 then 4
 * gives true.
 */
using Selrolor.Zombicide.Backend.Types;


namespace Selrolor.Zombicide.UI.Buildings {

    public class UIBuildingLevelNewAvailability : UIAvailability<IBackendBuildingLevel> {
        private int _lastLevel;

        protected override bool GetAvailability() {
            if (Data == null) {
                return false;
            }
            // _lastLevel starts at zero, so the first check never counts as new. Each call then
            // stores the current number for the next comparison.
            bool availability = Data != null && _lastLevel != 0 && Data.Number > _lastLevel;
            _lastLevel = Data.Number;
            return availability;
        }

    }
}
