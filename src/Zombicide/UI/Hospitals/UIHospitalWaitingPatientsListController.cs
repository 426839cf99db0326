/*
 * Fills each created row of the waiting-patients list: a row with a patient is activated and gets
 * the patient's character and instant-heal data, while a row without one gets a null character.
 */
using Selrolor.Zombicide.Backend.Hospitals.Patients;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.UI.DataSets;
using UnityEngine;

namespace Selrolor.Zombicide.UI.Hospitals
{
	public class UIHospitalWaitingPatientsListController : UIDataSetController<IBackendHospitalPatient>
	{
		public override void OnElementInstantiate(IUIDataSetElementView view)
		{
			base.OnElementInstantiate(view);
			var patient = view.Data as IBackendHospitalPatient;
			if (patient != null)
			{
				view.Instance.gameObject.SetActive(true);
				view.Instance.InstallInChildren(patient.Character);
				view.Instance.InstallInChildren(patient.InstantHeal);
			}
			else
			{
				view.Instance.InstallInChildren((ICharacter)null);
			}
		}
	}
}
