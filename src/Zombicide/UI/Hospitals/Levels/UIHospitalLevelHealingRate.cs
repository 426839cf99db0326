/*
 * Shows the hospital's current healing-rate improvement as a whole percentage relative to the
 * first level, and exposes that calculation to the other level views.
 */
using Selrolor.Zombicide.Backend.Hospitals;
using Selrolor.Zombicide.Backend.Hospitals.Levels;
using System.Collections.Generic;
using UnityEngine;

namespace Selrolor.Zombicide.UI.Hospitals.Levels
{
	public class UIHospitalLevelHealingRate : UITextView<IBackendHospital>
	{
		public static int GetTotalHealingRateChangeFactor(IBackendHospitalLevel currentUpdate, IList<IBackendHospitalLevel> allUpdates)
		{
			if (currentUpdate == null)
			{
				return 0;
			}
			if (allUpdates == null || allUpdates.Count == 0)
			{
				return 0;
			}
			// Percent drop from the first level's rate, rounded; e.g. a first rate of 100 and a
			// current rate of 80 give (1 - 0.8) * 100 = 20.
			return Mathf.RoundToInt((1.0f - (float)currentUpdate.HealingRate / (float)allUpdates[0].HealingRate) * 100.0f);
		}

		public override void Refresh()
		{
			if (UIText != null)
			{
				IBackendHospitalLevel currentUpdate = (Data != null && Data.Level != null) ? Data.Level.CurrentUpdate : null;
				IList<IBackendHospitalLevel> allUpdates = (Data != null && Data.Level != null) ? Data.Level.AllUpdates : null;
				UIText.Format(GetTotalHealingRateChangeFactor(currentUpdate, allUpdates));
			}
		}
	}
}
