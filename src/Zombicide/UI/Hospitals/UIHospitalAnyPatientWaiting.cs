/*
 * Available when a hospital is bound and Any finds at least one patient with Waiting status.
 */
using System.Linq;
using Selrolor.Zombicide.Backend.Hospitals;
using Selrolor.Zombicide.Backend.Hospitals.Patients;

namespace Selrolor.Zombicide.UI.Hospitals
{
	public class UIHospitalAnyPatientWaiting : UIAvailability<IBackendHospital>
	{
		protected override bool GetAvailability()
		{
			return Data != null && Data.Patients.Any(patient => patient.Status == BackendHospitalPatientSatus.Waiting);
		}
	}
}
