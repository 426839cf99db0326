/*
 * Shows a patient's position among the waiting patients of its hospital, counting in list order.
 */
using Selrolor.Zombicide.Backend.Hospitals.Patients;

namespace Selrolor.Zombicide.UI.Hospitals
{
	public class UIHospitalPatientQueueNumber : UITextView<IBackendHospitalPatient>
	{
		public override void Refresh()
		{
			if (UIText != null)
			{
				if (Data == null || Data.Parent == null)
				{
					return;
				}
				var patients = Data.Parent.Patients;
				int queueNumber = 0;
				int queueCount = 0;
				for (int i = 0; i < patients.Count; i++)
				{
					if (patients[i].Status == BackendHospitalPatientSatus.Waiting)
					{
						queueCount++;
					}
					// Takes the waiting count reached at this patient's entry, matched by
					// character; e.g. a waiting patient, a healing patient, then this waiting
					// patient gives 2.
					if (patients[i].Character == Data.Character)
					{
						queueNumber = queueCount;
					}
				}
				UIText.Format(queueNumber);
			}
		}
	}
}
