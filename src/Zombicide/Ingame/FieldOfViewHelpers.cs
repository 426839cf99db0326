/*
 * Lists the zones a zone can see over SHOOT connections and keeps those that hold targetable
 * survivors. Sight runs along four straight lines, and each line stops after the first building
 * zone it reaches. A zone that is itself a building first sees all of its SHOOT neighbours. The
 * lines are merged by distance without duplicates or the origin.
 */
using System.Collections.Generic;
using System.Linq;
using Selrolor.Zombicide.Constants;
using Selrolor.Zombicide.Ingame.Map;

namespace Selrolor.Zombicide.Ingame
{
	public static class FieldOfViewHelpers
	{
		public static List<BoardZone> GetZonesWithVisibleCharacters(BoardZone zone)
		{
			return GetVisibleZones(zone).Where(HasTargetCharacters).ToList();
		}

		public static BoardZone GetZoneWithVisibleCharacter(BoardZone zone)
		{
			return GetZonesWithVisibleCharacters(zone).FirstOrDefault();
		}

		// Nearest first, the zone itself excluded
		public static List<BoardZone> GetVisibleZones(BoardZone zone)
		{
			var visible = new List<BoardZone>();
			if (zone == null)
			{
				return visible;
			}

			if (zone.IsBuilding())
			{
				foreach (var neighbor in zone.GetNeighborZones(BoardZone.ConnectionType.SHOOT))
				{
					AddOnce(visible, neighbor, zone);
				}
			}

			var lines = new List<List<BoardZone>>();
			for (int i = 0; i < 4; i++)
			{
				var direction = (BoardConnectionToken.Direction)i;
				var line = new List<BoardZone>();
				var current = zone.GetNeighborZoneInDirection(direction, BoardZone.ConnectionType.SHOOT);
				// Stops at a missing neighbour, at a loop back to the origin, or at a zone already
				// in this line, so circular links cannot loop forever.
				while (current != null && current != zone && !line.Contains(current))
				{
					line.Add(current);
					if (current.IsBuilding())
					{
						break;
					}
					current = current.GetNeighborZoneInDirection(direction, BoardZone.ConnectionType.SHOOT);
				}
				lines.Add(line);
			}

			// Takes one zone from each line per step, so lines A and B of lengths 2 and 1 give A1,
			// B1, A2.
			for (int distance = 0; lines.Any(l => l.Count > distance); distance++)
			{
				foreach (var line in lines)
				{
					if (line.Count > distance)
					{
						AddOnce(visible, line[distance], zone);
					}
				}
			}
			return visible;
		}

		private static void AddOnce(List<BoardZone> zones, BoardZone zone, BoardZone origin)
		{
			if (zone != null && zone != origin && !zones.Contains(zone))
			{
				zones.Add(zone);
			}
		}

		private static bool HasTargetCharacters(BoardZone zone)
		{
			// Survivors with the rotten skill do not count as targets.
			return zone.GetZoneCharacters().Any(character => !character.Skills.HasSkill(ConstantsSkills.Skill.rotten));
		}
	}
}
