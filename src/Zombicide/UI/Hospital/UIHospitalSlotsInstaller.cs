/*
 * Installs a hospital's slot list into child views, then refreshes the optional list view;
 * disposing installs a null slot list so the children drop their data.
 */
using Selrolor.Zombicide.Backend.Hospitals;
using Selrolor.Zombicide.UI.Lists;
using System.Collections.Generic;
using UnityEngine;

namespace Selrolor.Zombicide.UI.Hospital
{
	public class UIHospitalSlotsInstaller : UIView<IBackendHospital>
	{
		[SerializeField] private UIListView _listView;

		public override void Dispose()
		{
			InstallInChildren((IList<IBackendHospitalSlot>)null);
		}

		public override void Refresh()
		{
			if (Data == null)
			{
				return;
			}
			InstallInChildren(Data.Slots);
			if (_listView != null)
			{
				_listView.Refresh();
			}
		}
	}
}
