/*
 * Picks the board positions that matter most by zone importance. Input zones are first indexed by
 * BoardZone. Then up to two derived entries are built for each zone: one combining it with its
 * most important neighbour, and one combining it with the sum of all its neighbours, each scaled
 * by a factor. These entries are added to the input list. The positions of the highest-importance
 * entry are returned, optionally limited to entries that have zombies.
 */
using System.Collections.Generic;
using UnityEngine;
using Selrolor.Zombicide.Ingame;
using Selrolor.Zombicide.Ingame.Map;

namespace Selrolor.Zombicide.Ingame
{
    public static class ZoneImportanceCalculator
    {
        /// <summary>
        /// Public and mutable; both factors scale the derived entries built in
        /// CalculateZonesNeighboursImportance, so changing them affects every later call.
        /// </summary>
        public static float BestNeigbourImportanceFactor = 0.9f;
        public static float AllNeighboursImportanceFactor = 0.5f;

        /// <summary>
        /// Returns an empty list when no entry scores above zero or none passes the zombie filter;
        /// ties keep the earliest entry because the comparison is strict.
        /// </summary>
        public static List<Vector2> GetMostImportantPositions(List<ZoneImportanceData> allZonesImportanceData, bool mustHaveZombies = true)
        {
            Dictionary<BoardZone, ZoneImportanceData> zonesImportanceMapping = MapZoneImportanceData(allZonesImportanceData);
            List<ZoneImportanceData> betterZonesVersion = CalculateZonesNeighboursImportance(zonesImportanceMapping);

            // zonesWithBetter is the same list object as the argument, so the derived entries are
            // appended to the caller's list and are also scanned by the loop below.
            List<ZoneImportanceData> zonesWithBetter = allZonesImportanceData;
            zonesWithBetter.AddRange(betterZonesVersion);

            float maxImportance = 0f;
            List<Vector2> bestPositions = new List<Vector2>();

            foreach (var zoneData in allZonesImportanceData)
            {
                if (zoneData.Importance > maxImportance)
                {
					if (!mustHaveZombies || zoneData.HasAnyZombies)
					{
						maxImportance = zoneData.Importance;
						bestPositions = zoneData.Positions;
					}
                }
            }

            if (maxImportance > 0f)
            {
                return bestPositions;
            }

            return new List<Vector2>();
        }

        private static Dictionary<BoardZone, ZoneImportanceData> MapZoneImportanceData(List<ZoneImportanceData> zonesImportanceData)
        {
            Dictionary<BoardZone, ZoneImportanceData> result = new Dictionary<BoardZone, ZoneImportanceData>();

            foreach (ZoneImportanceData data in zonesImportanceData)
            {
                // A zone listed twice keeps only its last entry.
                result[data.Zone] = data;
            }

            return result;
        }

        private static List<ZoneImportanceData> CalculateZonesSelfImportance(List<ZoneImportanceData> zonesImportanceData)
        {
            foreach (ZoneImportanceData zone in zonesImportanceData)
            {
            }

            return zonesImportanceData;
        }

        /// <summary>
        /// Neighbours that are missing from the map are ignored. Example: a zone of importance 2
        /// with zombies, with neighbours of importance 3 without zombies and 1 with zombies, gives
        /// a best-neighbour entry of (3 + 2) * 0.9 = 4.5 and an all-neighbours entry of (3 + 1 + 2)
        /// * 0.5 = 3.
        /// </summary>
        private static List<ZoneImportanceData> CalculateZonesNeighboursImportance(Dictionary<BoardZone, ZoneImportanceData> zonesSelfImportanceMap)
        {
            List<ZoneImportanceData> resultVersionOfZonesImportance = new List<ZoneImportanceData>();

            foreach (KeyValuePair<BoardZone, ZoneImportanceData> pair in zonesSelfImportanceMap)
            {
                float maxSumNeighborsImportance = 0f;
                List<Vector2> maxSumNeighborsPositions = new List<Vector2>();

                float maxNeighborImportance = 0f;
                List<Vector2> maxNeighborPositions = new List<Vector2>();

                bool hasUsedChild = false;
                BoardZone currentBoardZone = pair.Key;
                ZoneImportanceData currentDataZone = pair.Value;

                bool hasAnyNeigborWithZombie = currentDataZone.HasAnyZombies;

                foreach (BoardZone neighborZone in currentBoardZone.GetNeighborZones(BoardZone.ConnectionType.ANY))
                {
                    if (!zonesSelfImportanceMap.ContainsKey(neighborZone))
                    {
                        continue;
                    }

                    List<Vector2> neighborPositions = zonesSelfImportanceMap[neighborZone].Positions;
                    float neighborImportance = zonesSelfImportanceMap[neighborZone].Importance;

                    maxSumNeighborsImportance += neighborImportance;
                    maxSumNeighborsPositions.AddRange(neighborPositions);

                    if (zonesSelfImportanceMap[neighborZone].HasAnyZombies)
                    {
                        hasAnyNeigborWithZombie = true;
                    }
                    
                    // A neighbour can become the best one only if it or the current zone has
                    // zombies; hasUsedChild then records whether the last chosen neighbour has
                    // zombies.
                    if (neighborImportance > maxNeighborImportance)
                    {
                        if (currentDataZone.HasAnyZombies || zonesSelfImportanceMap[neighborZone].HasAnyZombies)
                        {
                            maxNeighborImportance = neighborImportance;
                            maxNeighborPositions = neighborPositions;
                            hasUsedChild = zonesSelfImportanceMap[neighborZone].HasAnyZombies;
                        }
                    }
                }

                // Both derived entries are marked as having zombies, so they pass the default
                // filter in GetMostImportantPositions.
                if (hasUsedChild || currentDataZone.HasAnyZombies)
                {
                    ZoneImportanceData toCreateV = new ZoneImportanceData(currentBoardZone);
                    toCreateV.Importance = (maxNeighborImportance + currentDataZone.Importance)* BestNeigbourImportanceFactor;
                    // The best neighbour's positions are copied here, while the all-neighbours
                    // entry below takes the list built fresh for this zone.
                    toCreateV.Positions = new List<Vector2>(maxNeighborPositions);
                    toCreateV.Positions.AddRange(currentDataZone.Positions);
                    toCreateV.HasAnyZombies = true;
                    resultVersionOfZonesImportance.Add(toCreateV);
                }

                if(hasAnyNeigborWithZombie)
                {
                    ZoneImportanceData toCreateS = new ZoneImportanceData(currentBoardZone);
                    toCreateS.Importance = (maxSumNeighborsImportance + currentDataZone.Importance)* AllNeighboursImportanceFactor;
                    toCreateS.Positions = maxSumNeighborsPositions;
                    toCreateS.Positions.AddRange(currentDataZone.Positions);
                    toCreateS.HasAnyZombies = true;
                    resultVersionOfZonesImportance.Add(toCreateS);
                }
            }

            return resultVersionOfZonesImportance;
        }
    }
}
