/*
 * Shows a patient's healing duration, given in seconds, as zero-padded hours, minutes and seconds;
 * e.g. 3725 seconds shows 01:02:05. Nothing changes when no patient is bound.
 */
using Selrolor.Zombicide.Backend.Hospitals.Patients;
using System;

namespace Selrolor.Zombicide.UI.Hospitals
{
	public class UIHospitalPatientHealingDuration : UITextView<IBackendHospitalPatient>
	{
		public override void Refresh()
		{
			if (UIText != null)
			{
				if (Data == null)
				{
					return;
				}
				var timeSpan = TimeSpan.FromSeconds(Data.HealingDuration);
				string healingDuration = string.Format("{0:D2}:{1:D2}:{2:D2}", timeSpan.Hours, timeSpan.Minutes, timeSpan.Seconds, timeSpan.Milliseconds);
				UIText.Format(healingDuration);
			}
		}
	}
}
