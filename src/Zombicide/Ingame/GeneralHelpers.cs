/*
 * Static board helpers. They find the zone or tile under a world point with physics lookups on
 * separate layers, and place actors inside a zone through its position manager. They also give the
 * enter and exit points between linked zones, colors for danger levels and goal colors, and a test
 * of whether a zombie counts toward the current mission goal. The clear-area case of that test
 * reuses the zone lookup.
 */
using System.Linq;
using Selrolor.Zombicide.Ingame.Map;
using Selrolor.Zombicide.Ingame.Missions;
using Selrolor.Zombicide.Ingame.Missions.Goals;
using Selrolor.Zombicide.Ingame.Zombies;
using UnityEngine;

namespace Selrolor.Zombicide.Ingame
{
	public static class GeneralHelpers
	{
		/// <summary>
		/// Only bit 8 is set, so OverlapPoint considers only colliders on layer 8; the tile mask
		/// uses layer 13 the same way.
		/// </summary>
		public const int ZONES_LAYER_MASK = 1 << 8;

		public const int TILES_LAYER_MASK = 1 << 13;

		private static readonly Color BLUE_DANGER_COLOR = new Color(0.13f, 0.55f, 0.93f);
		private static readonly Color YELLOW_DANGER_COLOR = new Color(0.98f, 0.82f, 0.16f);
		private static readonly Color ORANGE_DANGER_COLOR = new Color(0.96f, 0.52f, 0.11f);
		private static readonly Color RED_DANGER_COLOR = new Color(0.89f, 0.16f, 0.14f);

		public static BoardZone GetZoneInPosition(Vector3 position)
		{
			Collider2D collider = Physics2D.OverlapPoint(position, ZONES_LAYER_MASK);
			return collider != null ? collider.GetComponent<BoardZone>() : null;
		}

		public static BoardTile GetTileInPosition(Vector3 position)
		{
			Collider2D collider = Physics2D.OverlapPoint(position, TILES_LAYER_MASK);
			return collider != null ? collider.GetComponent<BoardTile>() : null;
		}

		// When the zone is full, success is false and the zone's center is returned
		public static Vector2 FindRandomPlaceInZone(BoardZone zone, IBoardActor actor, out bool success)
		{
			if (zone == null || zone.zonePosManager == null)
			{
				success = false;
				// Without a zone the origin is returned; with a zone but no position manager, the
				// zone's center.
				return zone != null ? (Vector2)zone.transform.position : Vector2.zero;
			}
			// Releases any spot the actor already holds in this zone before it requests a
			// position.
			zone.zonePosManager.ReleaseSpot(actor);
			return zone.zonePosManager.GetPositionInZone(actor, out success);
		}

		public static Vector2 FindPlaceInCloserHalfOfZone(BoardZone zone, IBoardActor actor, Vector3 comingFrom, out bool success)
		{
			if (zone == null || zone.zonePosManager == null)
			{
				success = false;
				return zone != null ? (Vector2)zone.transform.position : Vector2.zero;
			}
			// Unlike FindRandomPlaceInZone, this method releases no spot first.
			return zone.zonePosManager.GetPositionForZombieInCloserHalfOfZone(actor, comingFrom, out success);
		}

		public static void GetConnectionBetweenZones(BoardZone from, BoardZone to, out Vector3 fromPoint, out Vector3 toPoint)
		{
			// Takes the stored points of the first neighbour link to the target; zones that are
			// not linked fall back to their centers.
			foreach (var neighbor in from.GetNeighbors())
			{
				if (neighbor.zone == to)
				{
					fromPoint = neighbor.enterPoint;
					toPoint = neighbor.exitPoint;
					return;
				}
			}
			fromPoint = from.GetPosition();
			toPoint = to.GetPosition();
		}

		public static Color GetColorByDanger(DangerLevel dangerLevel)
		{
			switch (dangerLevel)
			{
				case DangerLevel.Yellow: return YELLOW_DANGER_COLOR;
				case DangerLevel.Orange: return ORANGE_DANGER_COLOR;
				case DangerLevel.Red: return RED_DANGER_COLOR;
				// Any other level gets blue.
				default: return BLUE_DANGER_COLOR;
			}
		}

		// Lighter, as the UI shows it over dark panels
		public static Color GetUIColorByDanger(DangerLevel dangerLevel)
		{
			// Moves the color 20% toward white, so red (0.89, 0.16, 0.14) becomes about (0.91,
			// 0.33, 0.31).
			return Color.Lerp(GetColorByDanger(dangerLevel), Color.white, 0.2f);
		}

		public static Color GetColorByObjectiveColor(GoalColor color)
		{
			switch (color)
			{
				case GoalColor.red: return new Color(0.89f, 0.16f, 0.14f);
				case GoalColor.green: return new Color(0.27f, 0.75f, 0.2f);
				case GoalColor.blue: return new Color(0.13f, 0.55f, 0.93f);
				case GoalColor.yellow: return new Color(0.98f, 0.82f, 0.16f);
				// Any goal color not listed above falls back to purple.
				default: return new Color(0.6f, 0.25f, 0.8f);
			}
		}

		public static bool IsZombieMissionGoalRelated(IMissionGoal goal, BoardZombie zombie)
		{
			if (goal == null || zombie == null)
			{
				return false;
			}
			switch (goal.GoalType)
			{
				case MissionGoalType.kill_all_zombies:
					return true;
				case MissionGoalType.kill_n_zombies:
					var killGoal = goal as KillNZombiesGoal;
					// A goal of this type that is not a KillNZombiesGoal counts every zombie;
					// otherwise both the zombie's type and its species must be listed.
					return killGoal == null || (killGoal.TypesToKill.Contains(zombie.ZombieType) && killGoal.SpeciesToKill.Contains(zombie.ZombieSpecies));
				case MissionGoalType.clear_area:
					var zone = zombie.GetZone();
					var positions = goal.GetGoalPositions();
					// Counts a zombie whose current zone lies under any of the goal positions.
					return zone != null && positions != null && positions.Any(p => GetZoneInPosition(p) == zone);
				default:
					return false;
			}
		}
	}
}
