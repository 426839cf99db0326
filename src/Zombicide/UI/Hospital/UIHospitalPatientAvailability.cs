/*
 * Reports the element as available exactly when a hospital patient is bound to it.
 */
using Selrolor.Zombicide.Backend.Hospitals.Patients;

namespace Selrolor.Zombicide.UI.Hospital
{
	public class UIHospitalPatientAvailability : UIAvailability<IBackendHospitalPatient>
	{
		protected override bool GetAvailability()
		{
			return Data != null;
		}
	}
}
