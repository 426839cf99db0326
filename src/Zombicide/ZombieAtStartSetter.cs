/*
 * Spawns the zombie-at-start marker prefab and, after creation, copies every inspector setting
 * onto its token: zombie type and species, health, and the flags for database health, database
 * zombie, first-spawn weighting, ignored weights and the danger level.
 */
using Selrolor.Zombicide.Ingame.Map;
using UnityEngine;

namespace Selrolor.Zombicide
{
    public class ZombieAtStartSetter : TokenSetter<BoardZombieAtStartToken>
    {
        [Header("Zombie data")]
        public ZombieType zombieType;
        public ZombieSpecies zombieSpecies;

        [Header("Spawn data")]
        public bool useHealthFromDB;
        public bool useZombieFromDB;

        [Tooltip("When selected danger level is ignored and spawns based on FirstSpawn weight")]
        public bool useFirstSpawnWeight;
        public bool ignoreWeights;
        public DangerLevel dangerLevelToUse;
        public int health = 1;

        protected override void Awake()
        {
            _folderPath = "Prefabs/ZombieAtStart/";
            _prefabName = "ZombieAtStart";
            base.Awake();

            // Read after base.Awake, the point at which the prefab and its token exist.
            var boardZombieAtStartToken = GetAssignedToken();

            boardZombieAtStartToken.zombieType = zombieType;
            boardZombieAtStartToken.zombieSpecies = zombieSpecies;
            boardZombieAtStartToken.health = health;

            boardZombieAtStartToken.useHealthFromDB = useHealthFromDB;
            boardZombieAtStartToken.useZombieFromDB = useZombieFromDB;
            boardZombieAtStartToken.useFirstSpawnWeight = useFirstSpawnWeight;
            boardZombieAtStartToken.ignoreWeights = ignoreWeights;
            boardZombieAtStartToken.dangerLevelToUse = dangerLevelToUse;
        }
    }
}
