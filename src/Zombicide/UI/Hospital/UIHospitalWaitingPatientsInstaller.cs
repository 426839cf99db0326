/*
 * Filters a hospital's patients down to those with Waiting status, installs that list into child
 * views and refreshes the optional list view; disposing installs a null list instead.
 */
using Selrolor.Zombicide.Backend.Hospitals;
using Selrolor.Zombicide.Backend.Hospitals.Patients;
using Selrolor.Zombicide.UI.Lists;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Selrolor.Zombicide.UI.Hospital
{
	public class UIHospitalWaitingPatientsInstaller : UIView<IBackendHospital>
	{
		[SerializeField] private UIListView _listView;

		public override void Dispose() 
		{
			InstallInChildren((IList<IBackendHospitalPatient>)null);
		}

		public override void Refresh()
		{
			if (Data == null)
			{
				return;
			}
			if (Data.Patients == null)
			{
				return;
			}
			// ToList builds a concrete list, which is what lets the cast to IList below succeed.
			var waitingPatients = Data.Patients.Where(p => p.Status == BackendHospitalPatientSatus.Waiting).ToList();
			InstallInChildren((IList<IBackendHospitalPatient>)waitingPatients);
			if (_listView != null)
			{
				_listView.Refresh();
			}
		}
	}
}
