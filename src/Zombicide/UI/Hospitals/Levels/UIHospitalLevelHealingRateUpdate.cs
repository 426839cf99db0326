/*
 * Shows how many percentage points the healing-rate improvement grows at the next hospital level,
 * or 0 when the current or next level is missing.
 */
using Selrolor.Zombicide.Backend.Hospitals;

namespace Selrolor.Zombicide.UI.Hospitals.Levels
{
	public class UIHospitalLevelHealingRateUpdate : UITextView<IBackendHospital>
	{
		public override void Refresh()
		{
			if (UIText != null)
			{
				var currentLevel = (Data != null && Data.Level != null) ? Data.Level.CurrentUpdate : null;
				var nextLevel = (Data != null && Data.Level != null) ? Data.Level.NextUpdate : null;
				var allUpdates = (Data != null && Data.Level != null) ? Data.Level.AllUpdates : null;
				// Both factors share the first level as their base, so subtracting them is
				// meaningful; e.g. factors of 20 and 35 show 15.
				int increaseRate = (currentLevel != null && nextLevel != null) ? UIHospitalLevelHealingRate.GetTotalHealingRateChangeFactor(nextLevel, allUpdates)
																				- UIHospitalLevelHealingRate.GetTotalHealingRateChangeFactor(currentLevel, allUpdates) : 0;
				UIText.Format(increaseRate);
			}
		}
	}
}
