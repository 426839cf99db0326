/*
 * Two availability checks over a hospital slot: the first passes for an unavailable slot or for an
 * available slot with no patient, the second only for an available, empty slot.
 */
using Selrolor.Zombicide.Backend.Hospitals;
using UnityEngine;

namespace Selrolor.Zombicide.UI.Hospital
{
	public class UIHospitalSlotAvailability : UIAvailability<IBackendHospitalSlot>
	{
		protected override bool GetAvailability()
		{
			if (Data == null)
			{
				return false;
			}
			return !Data.IsAvailable || (Data.IsAvailable && Data.Patient == null);
		}
	}

	public class UIHospitalSlotReadyAvailability : UIAvailability<IBackendHospitalSlot>
	{
		protected override bool GetAvailability()
		{
			if (Data == null)
			{
				return false;
			}
			return Data.IsAvailable && Data.IsEmpty;
		}
	}
}
