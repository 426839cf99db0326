/*
 * Wraps one skill row read from the spreadsheet, turning known keys into typed properties through
 * BackendHelpers once, in the constructor. The catalog that loaded the row is passed on to the
 * base item as its parent.
 */
using System.Collections.Generic;
using Selrolor.Playlive;
using Selrolor.Zombicide.Backend.Catalogs;
using Selrolor.Zombicide.Backend.Types;
using UnityEngine;

namespace Selrolor.Zombicide.Backend
{
	public class BackendSkill : BackendCatalogItem<Skills.IBackendSkillsCatalogs>, ISkill
	{
		const string PROPPERTY_KEY_FOR_CUSTOM_VALUES = "custom_values";
		const string PROPPERTY_KEY_FOR_MAIN_VALUE = "main_value";
		const string PROPPERTY_KEY_FOR_MODE = "mode";
		const string PROPPERTY_KEY_FOR_ICON = "icon";

		public BackendSkill(IDictionary<string, object> source, Skills.IBackendSkillsCatalogs parent) : base(source, parent)
		{
			// Properties keeps the raw row, or an empty dictionary when source is null, so keys
			// beyond the typed ones stay readable.
			this.Properties = source ?? new Dictionary<string, object>();

			this.Group = BackendHelpers.GetStringSafely(source, "group");

			this.CustomValues = BackendHelpers.GetValueSafely<Dictionary<string,object>>(source, PROPPERTY_KEY_FOR_CUSTOM_VALUES, null);
			
			int? mainValue = BackendHelpers.GetIntSafely(source, PROPPERTY_KEY_FOR_MAIN_VALUE);
			
			// When GetIntSafely yields no value, MainValue becomes 0, so a stored 0 cannot be told
			// apart from an absent main_value.
			this.MainValue = mainValue.HasValue ? mainValue.Value : 0;
			
			this.Mode = BackendHelpers.GetStringSafely(source, PROPPERTY_KEY_FOR_MODE);
			this.Icon = BackendHelpers.GetStringSafely(source, PROPPERTY_KEY_FOR_ICON);
		}
		
		public IDictionary<string, object> CustomValues { get; private set; }
		
		public string Group { get; private set; }
		
		public int MainValue { get; private set; }
		
		public string Mode { get; private set; }
		
		public string Icon { get; private set; }
		
		public IDictionary<string, object> Properties { get; private set; }
	}
}
