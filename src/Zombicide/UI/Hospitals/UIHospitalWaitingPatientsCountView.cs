/*
 * Sets the notification bubble's number to the count of a hospital's waiting patients, or to 0
 * when no hospital is bound.
 */
using Selrolor.Zombicide.Backend.Hospitals;
using Selrolor.Zombicide.Backend.Hospitals.Patients;

namespace Selrolor.Zombicide.UI.Hospitals
{
	public class UIHospitalWaitingPatientsCountView : UINotificationBubbleView<IBackendHospital>
	{
		protected override int GetNotificationNumber()
		{
			int notificationNumber = 0;
			if (Data == null)
			{
				return notificationNumber;
			}
			for (int i = 0; i < Data.Patients.Count; i++)
			{
				if (Data.Patients[i].Status == BackendHospitalPatientSatus.Waiting)
				{
					notificationNumber++;
				}
			}
			return notificationNumber;
		}
	}
}
