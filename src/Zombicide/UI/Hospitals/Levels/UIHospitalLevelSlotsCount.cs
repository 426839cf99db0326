/*
 * Displays the slot count of the hospital's level, falling back to 0 when no hospital or level is
 * bound.
 */
using Selrolor.Zombicide.Backend.Hospitals;

namespace Selrolor.Zombicide.UI.Hospitals.Levels
{
	public class UIHospitalLevelSlotsCount : UITextView<IBackendHospital>
	{
		public override void Refresh()
		{
			if (UIText != null)
			{
				var level = ((Data != null) ? Data.Level : null);
				UIText.Format(level?.SlotsCount ?? 0);
			}
		}
	}
}
