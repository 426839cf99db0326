/*
 * Spawns board zombies from a weighted deck of spawn cards supplied by the game settings. A card
 * is drawn with GetRandomSpawnCard using the weight column for the current danger level (or the
 * first-draw weights), turned into concrete species, type, scaled health and count by
 * GetSpawnInfo, and placed by SpawnInZone through AddZombieInZone, which instantiates the prefab
 * from the zombie catalog. Each placed zombie is tracked in the board's AllMapZombies list and
 * announced through OnZombieCreated; when it dies OnZombieKilled removes it, drops the
 * subscription and raises OnZombieDestroyed. The per-level weight totals are computed once in the
 * constructor and must match the deck for the draw to work.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DarkTonic.MasterAudio;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Ingame.Map;
using Selrolor.Zombicide.Ingame.Zombies;
using UnityEngine;
using Zenject;

namespace Selrolor.Zombicide.Ingame
{
	public class BoardGameSpawnerManager
	{
		private const string SOUND_SPAWN_ID_WALKER = "zombie_spawn_walker";
		private const string SOUND_SPAWN_ID_RUNNER = "zombie_spawn_runner";
		private const string SOUND_SPAWN_ID_FATTY = "zombie_spawn_fatty";
		private const string SOUND_SPAWN_ID_ABOMINATION = "zombie_spawn_abomination";
		private const string SOUND_SPAWN_ID_TOXIC = "zombie_spawn_toxic";

		public event Action<BoardZombie> OnZombieCreated;
		public event Action<BoardZombie> OnZombieDestroyed;
		
		private readonly ZombiesCatalog zombiesCatalog;

		private ISpawnDeckCard[] _spawnCards;
		private decimal _zombiesHealthMultiplier;

		/// <summary>
		/// Sums of each weight column across the deck, filled once by DefineSpawnCardsInfo;
		/// GetRandomSpawnCard rolls a number below one of these.
		/// </summary>
		int _firstTotalWeight = 0;
		int _blueTotalWeight = 0;
		int _yellowTotalWeight = 0;
		int _orangeTotalWeight = 0;
		int _redTotalWeight = 0;
		
		public BoardGameSpawnerManager(IBoardGameSettings settings)
		{
			zombiesCatalog = ZenjectLocator.GetContainer(BoardGameController.Instance).TryResolve<ZombiesCatalog>();
			DefineSpawnCardsInfo(settings);
		}

		public ISpawnDeckCard[] SpawnDeck => _spawnCards;

		/// <summary>
		/// The zombie is instantiated before a spot is known, because FindRandomPlaceInZone takes
		/// the instance; if no spot is found it is destroyed again, nothing is registered and
		/// OnZombieCreated is not raised.
		/// </summary>
		public void AddZombieInZone(BoardZone zone, ZombieType zombieType, ZombieSpecies zombieSpecies, int healthPoints, bool showAppearing = false)
		{
			if (zombieType == ZombieType.OTHER)
				return;

			var zombiePrefab = GetZombieObjectByType(zombieType, zombieSpecies);
			var zombieInstance = UnityEngine.Object.Instantiate(zombiePrefab);

			var zombiePosition = GeneralHelpers.FindRandomPlaceInZone(zone, zombieInstance, out bool success);

			if (success)
			{
				zombieInstance.transform.position = zombiePosition;
				zombieInstance.Init(healthPoints);
				// Unsubscribed again in OnZombieKilled, which also removes the zombie from
				// AllMapZombies.
				zombieInstance.OnZombieKilled += OnZombieKilled;
				
				zone.AddZombie(zombieInstance);
				BoardGameController.Instance.BoardInfoHolder.AllMapZombies.Add(zombieInstance);

				if (showAppearing)
				{
					zombieInstance.ShowAppearing();
				}
					
				OnZombieCreated?.Invoke(zombieInstance);
			}
			else
			{
				UnityEngine.Object.Destroy(zombieInstance.gameObject);
			}
		}

		/// <summary>
		/// Each active room draws its own card at the current danger level, so two rooms can spawn
		/// different zombies; inactive rooms spawn nothing.
		/// </summary>
		public void SpawnFromRooms(BoardZone[] roomZones)
		{
			int length = roomZones.Length;
			for (int i = 0; i < length; i++)
			{
				if (roomZones[i].IsActive())
				{
					SpawnInZone(roomZones[i],
						GetSpawnInfo(GetRandomSpawnCard(BoardGameController.Instance.BoardDangerLevel.DangerLevel)));
				}
			}
		}
		
		public void SpawnInZone(BoardZone zone, SpawnInfo spawnInfo, bool withSound = false)
		{
			var spawnZombieType = spawnInfo.zombieType;
			var spawnZombieSpecies = spawnInfo.zombieSpecies;
			// A count of 0 spawns nothing.
			for (int j = 0; j < spawnInfo.count; j++)
			{
				if (spawnZombieType == ZombieType.OTHER)
					continue;

				// A fatty card places a fatty and a walker for every count, each with its own
				// sound when withSound is set.
				if (spawnZombieType != ZombieType.FATTY)
				{
					if (withSound)
						PlaySpawnSound(spawnZombieType, spawnZombieSpecies);
					
					AddZombieInZone(zone, spawnZombieType, spawnZombieSpecies, spawnInfo.healthPoints, true);
				}
				else
				{
					if (withSound)
					{
						PlaySpawnSound(ZombieType.FATTY, spawnZombieSpecies);
						PlaySpawnSound(ZombieType.WALKER, spawnZombieSpecies);
					}
						
					AddZombieInZone(zone, ZombieType.FATTY, spawnZombieSpecies, spawnInfo.healthPoints, true);
					// The walker gets a fifth of the card's health, e.g. 15 HP gives it 3.
					AddZombieInZone(zone, ZombieType.WALKER, spawnZombieSpecies,
						Mathf.RoundToInt(spawnInfo.healthPoints / 5), true);
				}
			}
		}
		
		/// <summary>
		/// Weighted draw: a roll in [0, total) is compared against a running sum of the same weight
		/// column, and the first card whose sum exceeds it wins. With weights 3, 5, 2 (total 10) a
		/// roll of 4 skips the first card (sum 3) and returns the second (sum 8). First-draw
		/// weights are used only when asked and their total is above zero; otherwise Blue, Yellow
		/// and Orange pick their own columns and any other level uses the red one.
		/// </summary>
		public ISpawnDeckCard GetRandomSpawnCard(DangerLevel dangerLevel, bool useFirstWeight = false)
		{
			int allCardsWeight = useFirstWeight && _firstTotalWeight > 0 ? _firstTotalWeight : dangerLevel == DangerLevel.Blue ? _blueTotalWeight : dangerLevel == DangerLevel.Yellow ? _yellowTotalWeight : dangerLevel == DangerLevel.Orange ? _orangeTotalWeight : _redTotalWeight;
			
			// Integer Random.Range excludes the upper bound, so the roll stays below the total;
			// the loop must pick the same column as this line or the sums won't match the total.
			int randomWeight = UnityEngine.Random.Range(0, allCardsWeight);

			int sumWeight = 0;
			for (int i = 0; i < _spawnCards.Length; i++)
			{
				sumWeight += useFirstWeight && _firstTotalWeight > 0 ? _spawnCards[i].WeightFirst : (dangerLevel == DangerLevel.Blue ? _spawnCards[i].WeightBlue : dangerLevel == DangerLevel.Yellow ? _spawnCards[i].WeightYellow : dangerLevel == DangerLevel.Orange ? _spawnCards[i].WeightOrange : _spawnCards[i].WeighthRed);
				if (sumWeight > randomWeight)
				{
					return _spawnCards[i];
				}
			}

			// Reached when the total is 0, since the roll is then 0 and no sum exceeds it; the
			// first card is returned.
			Debug.LogError("not random card");
			return _spawnCards[0];
		}

		/// <summary>
		/// Health is a roll between the card's minimum and maximum scaled by the settings
		/// multiplier: a roll of 10 with a multiplier of 1.5 gives 15. Count adds 1 to the maximum
		/// because integer Random.Range excludes its upper bound, so MinimumCount 1 and
		/// MaximumCount 3 give 1 to 3 zombies.
		/// </summary>
		public SpawnInfo GetSpawnInfo(ISpawnDeckCard spawnCard)
		{
			return new SpawnInfo
			{
				zombieSpecies = spawnCard.ZombieSpecies,
				zombieType = spawnCard.ZombieType,
				healthPoints = Mathf.RoundToInt(UnityEngine.Random.Range(spawnCard.MinimumHP, spawnCard.MaximumHP) * (float)_zombiesHealthMultiplier),
				count = UnityEngine.Random.Range(spawnCard.MinimumCount, spawnCard.MaximumCount + 1)
			};
		}

		/// <summary>
		/// The totals are only ever added to, so this runs once, from the constructor.
		/// </summary>
		private void DefineSpawnCardsInfo(IBoardGameSettings settings)
		{
			_spawnCards = settings.SpawnDeck.Cards;
			// The two settings multipliers combine by product, e.g. 1.2 and 1.5 give 1.8.
			_zombiesHealthMultiplier = settings.ZombiesMultiplier * settings.ScavengeZombieHpMultiplier;

			foreach (var card in _spawnCards)
			{
				_firstTotalWeight += card.WeightFirst;
				
				_blueTotalWeight += card.WeightBlue;
				_yellowTotalWeight += card.WeightYellow;
				_orangeTotalWeight += card.WeightOrange;
				_redTotalWeight += card.WeighthRed;
			}
		}

		private BoardZombie GetZombieObjectByType(ZombieType type, ZombieSpecies species)
		{
			var zombiePrefab = zombiesCatalog.Zombies.FirstOrDefault(x => x.ZombieSpecies == species && x.ZombieType == type);
			return zombiePrefab.ZombiePrefab;
		}

		private void OnZombieKilled(BoardZombie zombie)
		{
			BoardGameController.Instance.BoardInfoHolder.AllMapZombies.Remove(zombie);
			zombie.OnZombieKilled -= OnZombieKilled;
			OnZombieDestroyed?.Invoke(zombie);
		}

		private void PlaySpawnSound(ZombieType zombieType, ZombieSpecies zombieSpecies)
		{
			string spawnSoundId = GetSoundSpawnIdForZombie(zombieType, zombieSpecies);

			if (!string.IsNullOrEmpty(spawnSoundId))
				MasterAudio.PlaySoundAndForget(spawnSoundId);
		}

		/// <summary>
		/// Toxic species overrides the type and gets its own sound; types with no case return an
		/// empty id, which PlaySpawnSound skips.
		/// </summary>
		private string GetSoundSpawnIdForZombie(ZombieType zombieType, ZombieSpecies zombieSpecies)
		{
			if (zombieSpecies == ZombieSpecies.TOXIC)
			{
				return SOUND_SPAWN_ID_TOXIC;
			}
				
			switch (zombieType)
			{
				case ZombieType.WALKER:
					return SOUND_SPAWN_ID_WALKER;
				case ZombieType.RUNNER:
					return SOUND_SPAWN_ID_RUNNER;
				case ZombieType.FATTY:
					return SOUND_SPAWN_ID_FATTY;
				case ZombieType.ABOMINATION:
				case ZombieType.ABOMB:
					return SOUND_SPAWN_ID_ABOMINATION;
			}

			return string.Empty;
		}
	}
}
