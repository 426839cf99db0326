/*
 * Shows the 1-based hospital level at which a slot opens, meaning the first level whose slot count
 * reaches the slot's number.
 */
using Selrolor.Zombicide.Backend.Hospitals;

namespace Selrolor.Zombicide.UI.Hospitals
{
	public class UIHospitalSlotUnlockLevelNumber : UITextView<IBackendHospitalSlot>
	{
		public override void Refresh()
		{
			if (UIText != null)
			{
				if (Data == null || Data.Parent == null)
				{
					return;
				}
				var hospitalLevels = Data.Parent.Level.AllUpdates;
				int unlockLevelNumber = 0;
				for (int i = 0; i < hospitalLevels.Count; i++)
				{
					if (hospitalLevels[i].SlotsCount >= Data.Number)
					{
						unlockLevelNumber = i + 1;
						break;
					}
				} 
				// Stays 0 when no level has enough slots; e.g. counts of 2, 4 and 6 with slot
				// number 3 give level 2.
				UIText.Format(unlockLevelNumber.ToString());
			}
		}
	}
}
