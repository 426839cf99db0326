/*
 * Displays how many slots the next hospital level adds over the current one, e.g. going from 3 to
 * 5 shows 2, and shows 0 when either level is missing.
 */
using Selrolor.Zombicide.Backend.Hospitals;

namespace Selrolor.Zombicide.UI.Hospitals.Levels
{
	public class UIHospitalLevelSlotsCountUpdate : UITextView<IBackendHospital>
	{
		public override void Refresh()
		{
			if (UIText != null)
			{
				var currentLevel = (Data != null && Data.Level != null) ? Data.Level.CurrentUpdate : null;
				var nextLevel = (Data != null && Data.Level != null) ? Data.Level.NextUpdate : null;
				int increaseSlotsCount = (currentLevel != null && nextLevel != null) ? nextLevel.SlotsCount - currentLevel.SlotsCount : 0;
				UIText.Format(increaseSlotsCount);
			}
		}
	}
}
