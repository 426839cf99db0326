/*
 * Builds a catalog ability from a server dictionary, keeping the raw dictionary as Properties and
 * turning the "levels" list into level objects. Levels are numbered from their position in that
 * list, and each level resolves its skills through the shared BackendData.
 */
using System.Collections.Generic;
using Selrolor.Zombicide.Backend.Abilities;
using Selrolor.Zombicide.Backend.Catalogs;
using Selrolor.Zombicide.Backend.Types;
using Zenject;

namespace Selrolor.Zombicide.Backend
{
	public class BackendAbility : BackendCatalogItem<IBackendAbilitiesCatalog>, IAbility
	{
		private const string PROPPERTY_KEY_FOR_LEVELS = "levels";

		public BackendAbility(IDictionary<string, object> source, IBackendAbilitiesCatalog parent, BackendData backendData) : base(source, parent)
		{
			// A null source still gives callers a non-null, empty Properties.
			Properties = source ?? new Dictionary<string, object>();

			// If the "levels" list is missing, Levels stays null rather than becoming an empty
			// array.
			List<object> serverLevels = BackendHelpers.GetListSafely(source, PROPPERTY_KEY_FOR_LEVELS);
			if(null != serverLevels)
			{
				Levels = new IAbilityLevel[serverLevels.Count];
				for (int index = 0; index < serverLevels.Count; index++)
				{
					// Level numbers are one-based: the first list element becomes level 1, the
					// third level 3.
					int number = index + 1;
					// Each element must be a dictionary; any other value makes the cast throw
					// InvalidCastException and the ability is not built.
					IDictionary<string, object> resource = (IDictionary<string, object>)serverLevels[index];
					Levels[index] = new BackendAbilityLevel(resource, backendData, number);
				}
			}
		}

        /// <summary>
        /// Array order follows the server list, so Levels[n - 1] holds level number n.
        /// </summary>
        public IAbilityLevel[] Levels { get; private set; }

        public IDictionary<string, object> Properties { get; private set; }
    }
}
