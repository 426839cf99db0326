/*
 * Loads weapon-level tuning from spreadsheets once, in the constructor, into three lookup tables.
 * From the "WeaponLevelsLimitations" entry, each rarity gets a maximum update count and, when
 * weights are given, a map from level offset to the weight for granting that offset. A separate
 * precisions spreadsheet fills a table keyed by precision id. In every table the first entry for a
 * key wins and later duplicates are ignored.
 */
using System.Collections.Generic;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Constants;
using Selrolor.Zombicide.Loading.Spreadsheets;

namespace Selrolor.Zombicide.Backend.Weapons
{
	public class BackendWeaponsSettings : IBackendWeaponsSettings
	{
		#region local variables

		private const string FILE_LABEL_FOR_SPREADSHEET = "db_configurations";

		// consts for WeaponLevelsLimitations
		private const string RESOURCE_LABEL_FOR_ENTRY = "WeaponLevelsLimitations";
		private const string PROPERTY_KEY_FOR_RARITY = "rarity";
		private const string PROPERTY_KEY_FOR_UPDATES_COUNT = "updates_count";
		private const string PROPERTY_KEY_FOR_MINUS_DELTA = "minus_delta";
		private const string PROPERTY_KEY_FOR_PLUS_DELTA = "plus_delta";
		private const string PROPERTY_KEY_FOR_WEIGTHS = "weights";

		#endregion

		// CONSTRUCTOR

		#region constructors

		public BackendWeaponsSettings(BackendData backendData)
		{
			// The limitations list lives under the "value" key of a single named entry in the
			// configurations spreadsheet.
			var dictionaries = SpreadsheetsHelper.LoadDictionariesSpreadsheet(FILE_LABEL_FOR_SPREADSHEET);
			var configurationDictionary = SpreadsheetsHelper.GetEntry(dictionaries, RESOURCE_LABEL_FOR_ENTRY);

			var weaponLevelsLimitationsList = BackendHelpers.GetListSafely(configurationDictionary, "value");

			GrantingLevelsDelta = new Dictionary<string, IDictionary<int, int>>();
			LevelLimitations = new Dictionary<string, int>();
			Precisions = new Dictionary<string, IWeaponLevelPrecision>();

			// A missing list leaves all three tables empty rather than null, so consumers can look
			// up keys without null checks.
			if (weaponLevelsLimitationsList != null)
			{
				for (var i = 0; i < weaponLevelsLimitationsList.Count; i++)
				{
					var rarityDictionary = BackendHelpers.GetListItemSafely<IDictionary<string, object>>(weaponLevelsLimitationsList, i);

					// A missing rarity becomes the empty-string key, and a missing count becomes
					// 0.
					var rarityLabel = BackendHelpers.GetStringSafely(rarityDictionary, PROPERTY_KEY_FOR_RARITY) ?? string.Empty;
					var updatesCount = BackendHelpers.GetIntSafely(rarityDictionary, PROPERTY_KEY_FOR_UPDATES_COUNT) ?? 0;

					var grantingDelta = new Dictionary<int, int>();

					var minusDelta = BackendHelpers.GetIntSafely(rarityDictionary, PROPERTY_KEY_FOR_MINUS_DELTA) ?? 0;
					var plusDelta = BackendHelpers.GetIntSafely(rarityDictionary, PROPERTY_KEY_FOR_PLUS_DELTA) ?? 0;

					var centerDelta = minusDelta + plusDelta + 1;

					var grantingWeights = BackendHelpers.GetIntsListSafely(rarityDictionary, PROPERTY_KEY_FOR_WEIGTHS);
					if (grantingWeights.Count > 0)
					{
						for (var j = 0; j < grantingWeights.Count; j++)
						{
							// Weights map to consecutive offsets that start at -minusDelta. For
							// example, minusDelta 2 with weights [5,10,20,10,5] gives keys -2, -1,
							// 0, 1 and 2. plusDelta plays no part in the keys; only the weight
							// count does.
							grantingDelta.Add(-1 * minusDelta + j, grantingWeights[j]);
						}

						// A rarity with no weights gets no granting entry at all, but it still
						// gets a level limitation below.
						if (!GrantingLevelsDelta.ContainsKey(rarityLabel))
						{
							GrantingLevelsDelta.Add(rarityLabel, grantingDelta);
						}
					}

					if (!LevelLimitations.ContainsKey(rarityLabel))
					{
						LevelLimitations.Add(rarityLabel, updatesCount);
					}

				}
			}

			// weapon precisions loading
			var weaponPrecisionDictionaries = SpreadsheetsHelper.LoadDictionariesSpreadsheet("db_weapons_precissions");

			if (weaponPrecisionDictionaries != null)
			{
				foreach (var dic in weaponPrecisionDictionaries)
				{
					var precission = new BackendWeaponLevelPrecision(dic);
					if (!Precisions.ContainsKey(precission.Id))
					{
						Precisions.Add(precission.Id, precission);
					}
				}
			}

		}

		#endregion

		// PROPERTIES

		#region Public properties

		// Updates:
		//      key = rarity label (PROPERTY_KEY_FOR_RARITY)
		//      value = [level delta, granting weight]
		public IDictionary<string, IDictionary<int, int>> GrantingLevelsDelta { get; private set; }

		/// <summary>
		/// Rarity label mapped to the number of level updates allowed.
		/// </summary>
		public IDictionary<string, int> LevelLimitations { get; private set; }

		/// <summary>
		/// Precision id mapped to the precision loaded from "db_weapons_precissions".
		/// </summary>
		public IDictionary<string, IWeaponLevelPrecision> Precisions { get; private set; }

		#endregion

	}
}
