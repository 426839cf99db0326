/*
 * Chooses a display variant from a patient's status, treating a missing patient as Healthy.
 */
using Selrolor.Zombicide.Backend.Hospitals.Patients;
using System;
using UnityEngine;

namespace Selrolor.Zombicide.UI.Hospitals 
{
	public class UIHospitalPatientStatusSwitch : UISwitch<IBackendHospitalPatient, BackendHospitalPatientSatus>
	{
		/// <summary>
		/// A non-generic serializable subclass, so Unity can serialize the variant array below.
		/// </summary>
		[Serializable]
		public sealed class UIHospitalPatientSwitchVarian : UISwitchVarian<BackendHospitalPatientSatus>
		{
		}

		[SerializeField]
		private UIHospitalPatientSwitchVarian[] _variants;

		protected override BackendHospitalPatientSatus GetValue()
		{
			if (Data == null)
			{
				return BackendHospitalPatientSatus.Healthy;
			}
			return (Data != null) ? Data.Status : BackendHospitalPatientSatus.Healthy;
		}

		protected override UISwitchVarian<BackendHospitalPatientSatus>[] GetVariants()
		{
			return _variants;
		}
	}
}
