/*
 * Available only when a hospital is bound and at least one of its patients has Healing status;
 * FirstOrDefault returns null when none match.
 */
using System.Linq;
using Selrolor.Zombicide.Backend.Hospitals;
using Selrolor.Zombicide.Backend.Hospitals.Patients;

namespace Selrolor.Zombicide.UI.Hospital
{
	public class UIHospitalWorkingAvailability : UIAvailability<IBackendHospital>
	{
		protected override bool GetAvailability()
		{
			return Data != null && Data.Patients.FirstOrDefault(patient => patient.Status == BackendHospitalPatientSatus.Healing) != null;
		}
	}
}
