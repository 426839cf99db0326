/*
 * Builds one spawn deck from a spreadsheet row. The list under data becomes an array of
 * BackendSpawnDeckCard, with one slot per entry, kept in order.
 */
using System.Collections.Generic;
using Selrolor.Playlive;
using Selrolor.Zombicide.Backend.Catalogs;
using Selrolor.Zombicide.Backend.Types;
using UnityEngine;

namespace Selrolor.Zombicide.Backend.SpawnDecks
{
	public class BackendSpawnDeck : BackendCatalogItem<IBackendSpawnDecksCatalog>, ISpawnDeck
	{
		const string FIELD_KEY_FOR_SPAWNERS_DATA = "data";

		readonly ISpawnDeckCard[] _spawnCards;

		public BackendSpawnDeck(IDictionary<string, object> source, IBackendSpawnDecksCatalog parent) : base(source, parent)
		{
			this.Properties = source ?? new Dictionary<string, object>();

			var rawList = BackendHelpers.GetListSafely(source, FIELD_KEY_FOR_SPAWNERS_DATA);

			// Without a data list, the Cards array stays null rather than empty.
			if (rawList != null)
			{
				this._spawnCards = new ISpawnDeckCard[rawList.Count];
				
				for (int i = 0; i < rawList.Count; ++i)
				{
					IDictionary<string,object> rawEntry = (IDictionary<string,object>)rawList[i];
					
					// A null entry leaves its slot null. A non-null entry that is not a dictionary
					// makes the cast above throw InvalidCastException.
					if (rawEntry != null)
					{
						this._spawnCards[i] = new BackendSpawnDeckCard(rawEntry);
					}
				}
			}
		}

		public ISpawnDeckCard[] Cards { get { return this._spawnCards; } }

		public IDictionary<string, object> Properties { get; private set; }
	}
}
