/*
 * Available only when both the current and next hospital levels exist and the next level changes
 * the healing rate; any missing level makes it unavailable.
 */
using Selrolor.Zombicide.Backend.Hospitals;

namespace Selrolor.Zombicide.UI.Hospitals.Levels
{
	public class UIHospitalLevelHealingRateUpdateAvailability : UIAvailability<IBackendHospital>
	{
		protected override bool GetAvailability()
		{
			var currentLevel = (Data != null && Data.Level != null) ? Data.Level.CurrentUpdate : null;
			var nextLevel = (Data != null && Data.Level != null) ? Data.Level.NextUpdate : null;
			return currentLevel != null && nextLevel != null && nextLevel.HealingRate != currentLevel.HealingRate;
		}
	}
}
