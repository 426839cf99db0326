/*
 * Drives a list of hospital slots, limiting which slots appear and filling each row with its
 * slot's patient data.
 */
using Selrolor.Zombicide.Backend.Hospitals;
using Selrolor.Zombicide.Backend.Hospitals.Patients;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.UI.DataSets;
using System.Collections;
using System.Linq;
using UnityEngine;

namespace Selrolor.Zombicide.UI.Hospitals
{
	public class UIHospitalSlotsListController : UIDataSetController<IBackendHospitalSlot>
	{
		public override void OnElementInstantiate(IUIDataSetElementView view)
		{
			base.OnElementInstantiate(view);
			var slot = view.Data as IBackendHospitalSlot;
			view.Instance.InstallInChildren(slot != null ? slot.Patient : null);
			// An occupied slot activates the row and adds the character and instant-heal data; an
			// empty slot installs a null character.
			if (slot != null && slot.Patient != null)
			{
				view.Instance.gameObject.SetActive(true);
				view.Instance.InstallInChildren(slot.Patient.Character);
				view.Instance.InstallInChildren(slot.Patient.InstantHeal);
			}
			else
			{
				view.Instance.InstallInChildren((ICharacter)null);
			}
		}

		public override IEnumerator GetEnumerator()
		{
			if (Data != null)
			{
				// Lists the available count plus one when some slot is unavailable; e.g. 3 of 5
				// available takes the first 4 slots in list order.
				int availableSlotsCount = Data.Count(slot => slot.IsAvailable);
				if (availableSlotsCount < Data.Count())
				{
					availableSlotsCount++;
				}

				return Data.Take(availableSlotsCount).GetEnumerator();
			}

			return base.GetEnumerator();
		}
	}
}
