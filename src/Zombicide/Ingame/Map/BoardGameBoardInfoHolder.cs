/*
 * Takes a snapshot of the board scene at construction: each token, zone and tile type found in the
 * scene goes into its own list, and the map info is then built from those lists. The character and
 * zombie lists start empty and are filled by other code. Only the zones can be rescanned later,
 * through SetZonesAfterMerging.
 */
using System.Collections.Generic;
using System.Linq;
using Selrolor.Zombicide.Ingame.Zombies;
using UnityEngine;

namespace Selrolor.Zombicide.Ingame.Map
{
    public class BoardGameBoardInfoHolder
    {
        public BoardGameBoardInfoHolder()
        {
            // Unity's FindObjectsOfType returns only active objects, so inactive ones are left out
            // of every list.
            AllMapZones = Object.FindObjectsOfType<BoardZone>().ToList();
            // Door and barricade tokens are filtered out here and kept in their own lists, so a
            // door or barricade is not also counted as a plain connector.
            AllMapConnectors =
                Object.FindObjectsOfType<BoardConnectionToken>().Where(x => !(x is BoardDoorToken) && !(x is BoardBarricadeToken))
                                                         .ToList();
            AllMapDoors = Object.FindObjectsOfType<BoardDoorToken>().ToList();
            AllMapBarricades = Object.FindObjectsOfType<BoardBarricadeToken>().ToList();
            AllMapObjectives = Object.FindObjectsOfType<BoardObjectiveToken>().ToList();
            AllMapSurvivors = Object.FindObjectsOfType<BoardSurvivorToken>().ToList();
            AllMapSearches = Object.FindObjectsOfType<BoardSearchToken>().ToList();
            AllMapSpawners = Object.FindObjectsOfType<BoardZombieSpawnerToken>().ToList();
            AllMapZombieAtStarts = Object.FindObjectsOfType<BoardZombieAtStartToken>().ToList();
            AllMapRubbles = Object.FindObjectsOfType<BoardRubbleToken>().ToList();
            AllMapNoises = Object.FindObjectsOfType<BoardNoiseToken>().ToList();
            AllMapManholes = Object.FindObjectsOfType<BoardManholeToken>()
                                                     .ToList();
            AllTutorialZoneTokens = Object.FindObjectsOfType<BoardTutorialZoneToken>()
                                                     .ToList();
            AllMapTiles = Object.FindObjectsOfType<BoardTile>()
                                                     .ToList();

            AllMapCharacters = new List<BoardCharacter>();
            AllMapZombies = new List<BoardZombie>();

            // Built last, after every list is filled, because it receives this holder.
            MapInfo = new BoardMapInfo(this);
        }

        public List<BoardZone> AllMapZones { get; private set; }
        public List<BoardTile> AllMapTiles { get; private set; }
        public List<BoardConnectionToken> AllMapConnectors { get; private set; }
        public List<BoardDoorToken> AllMapDoors { get; private set; }
        public List<BoardBarricadeToken> AllMapBarricades { get; private set; }
        public List<BoardObjectiveToken> AllMapObjectives { get; private set; }
        public List<BoardSurvivorToken> AllMapSurvivors { get; private set; }
        public List<BoardSearchToken> AllMapSearches { get; private set; }
        public List<BoardZombieSpawnerToken> AllMapSpawners { get; private set; }
        public List<BoardZombieAtStartToken> AllMapZombieAtStarts { get; private set; }
        public List<BoardRubbleToken> AllMapRubbles { get; private set; }
        public List<BoardNoiseToken> AllMapNoises { get; private set; }
        public List<BoardManholeToken> AllMapManholes { get; private set; }
        public List<BoardTutorialZoneToken> AllTutorialZoneTokens { get; private set; }

        public List<BoardCharacter> AllMapCharacters { get; private set; }
        public List<BoardZombie> AllMapZombies { get; private set; }

        public BoardMapInfo MapInfo { get; private set; }

        /// <summary>
        /// Replaces the zone list with a fresh scan; the other lists and MapInfo are left as they
        /// were.
        /// </summary>
        public void SetZonesAfterMerging()
        {
            AllMapZones = Object.FindObjectsOfType<BoardZone>().ToList();
        }

    }
}
