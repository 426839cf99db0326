/*
 * Shows, as text, how many of a hospital's patients have Waiting status; nothing is changed when
 * no hospital is bound.
 */
using Selrolor.Zombicide.Backend.Hospitals;
using Selrolor.Zombicide.Backend.Hospitals.Patients;
namespace Selrolor.Zombicide.UI.Hospitals
{
	public class UIHospitalWaitingPatientsCountNumber : UITextView<IBackendHospital>
	{
		public override void Refresh()
		{
			if (UIText != null)
			{
				if (Data == null)
				{
					return;
				}
				var hospitalPatients = Data.Patients;
				int patientsCount = 0;
				for (int i = 0; i < hospitalPatients.Count; i++)
				{
					if (hospitalPatients[i].Status == BackendHospitalPatientSatus.Waiting)
					{
						patientsCount++;
					}
				}
				UIText.Format(patientsCount.ToString());
			}
		}
	}
}
