/*
 * Turns one spawn-deck entry dictionary into typed card values. A zombie id is resolved to a
 * species and a type through ConstantsSpawnDecks. The entry also gives minimum and maximum hit
 * points, minimum and maximum counts, and five integer weights. Every numeric field is read with
 * GetIntSafely and falls back to 0, so an entry with no weight keys reads as weight 0 in each. The
 * constructor is the only writer, since every setter is private.
 */
using System.Collections.Generic;
using Selrolor.Zombicide.Backend.Types;
using UnityEngine;
using Selrolor.Playlive;
using Selrolor.Zombicide.Constants;

namespace Selrolor.Zombicide.Backend.SpawnDecks
{
	public class BackendSpawnDeckCard : ISpawnDeckCard
	{
		const string PROPERTY_KEY_FOR_ZOMBIE = "zombie_type"; 
		const string PROPERTY_KEY_FOR_HP_MIN = "hp_min"; 
		const string PROPERTY_KEY_FOR_HP_MAX = "hp_max"; 
		const string PROPERTY_KEY_FOR_COUNT_MIN = "count_min"; 
		const string PROPERTY_KEY_FOR_COUNT_MAX = "count_max"; 
		const string PROPERTY_KEY_FOR_WEIGHT_FIRST = "weight_first"; 
		const string PROPERTY_KEY_FOR_WEIGHT_BLUE = "weight_blue"; 
		const string PROPERTY_KEY_FOR_WEIGHT_YELLOW = "weight_yellow"; 
		const string PROPERTY_KEY_FOR_WEIGHT_ORANGE = "weight_orange"; 
		const string PROPERTY_KEY_FOR_WEIGHT_RED = "weight_red"; 

		public ZombieSpecies ZombieSpecies { get; private set; }
		public ZombieType ZombieType { get; private set; }
		public int MinimumHP { get; private set; }
		public int MaximumHP { get; private set; }
		public int MinimumCount { get; private set; }
		public int MaximumCount { get; private set; }

		public int WeightFirst { get; private set; }
		public int WeightBlue { get; private set; }
		public int WeightYellow { get; private set; }
		public int WeightOrange { get; private set; }
		/// <summary>
		/// WeighthRed holds the value read from weight_red.
		/// </summary>
		public int WeighthRed { get; private set; }

		public BackendSpawnDeckCard(IDictionary<string, object> serverResource)
		{
			var zombie = BackendHelpers.GetStringSafely(serverResource, PROPERTY_KEY_FOR_ZOMBIE);

			// Without a zombie_type string, ZombieSpecies and ZombieType both keep their enum
			// default values.
			if (zombie != null)
			{
				this.ZombieSpecies = ConstantsSpawnDecks.GetZombieSpeciesById(zombie);
				this.ZombieType = ConstantsSpawnDecks.GetZombieTypeById(zombie);
			}

			// Min and max are stored independently of each other. For example, hp_min 3 with
			// hp_max absent gives MinimumHP 3 and MaximumHP 0.
			int? minHP = BackendHelpers.GetIntSafely(serverResource, PROPERTY_KEY_FOR_HP_MIN);
			this.MinimumHP = minHP.HasValue ? minHP.Value : 0;

			int? maxHP = BackendHelpers.GetIntSafely(serverResource, PROPERTY_KEY_FOR_HP_MAX);
			this.MaximumHP = maxHP.HasValue ? maxHP.Value : 0;

			int? minCount = BackendHelpers.GetIntSafely(serverResource, PROPERTY_KEY_FOR_COUNT_MIN);
			this.MinimumCount = minCount.HasValue ? minCount.Value : 0;

			int? maxCount = BackendHelpers.GetIntSafely(serverResource, PROPERTY_KEY_FOR_COUNT_MAX);
			this.MaximumCount = maxCount.HasValue ? maxCount.Value : 0;

			// The five weight keys are read the same way, and each missing key yields 0 for its
			// property.
			int? first = BackendHelpers.GetIntSafely(serverResource, PROPERTY_KEY_FOR_WEIGHT_FIRST);
			this.WeightFirst = first.HasValue ? first.Value : 0;

			int? blue = BackendHelpers.GetIntSafely(serverResource, PROPERTY_KEY_FOR_WEIGHT_BLUE);
			this.WeightBlue = blue.HasValue ? blue.Value : 0;

			int? yellow = BackendHelpers.GetIntSafely(serverResource, PROPERTY_KEY_FOR_WEIGHT_YELLOW);
			this.WeightYellow = yellow.HasValue ? yellow.Value : 0;

			int? orange = BackendHelpers.GetIntSafely(serverResource, PROPERTY_KEY_FOR_WEIGHT_ORANGE);
			this.WeightOrange = orange.HasValue ? orange.Value : 0;

			int? red = BackendHelpers.GetIntSafely(serverResource, PROPERTY_KEY_FOR_WEIGHT_RED);
			this.WeighthRed = red.HasValue ? red.Value : 0;
		}
	}
}
