/*
 * Hands out standing spots inside one map zone to survivors and other actors. Spots come from the
 * zone's position transforms, via CreateFreeSpots, and from extra points, via
 * AssignExtraPositions. DefineSpotsForSurvivors then marks the spots nearest the zone centre as
 * survivor-priority. Taking a spot records the actor in it, and ReleaseSpot clears that record.
 * When no spot fits, the zone's own position is returned with placeAvaliable set to false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Selrolor.Zombicide.Ingame.Map
{
	public class ZonePositionManager : MonoBehaviour
	{
		[SerializeField] private Transform positionsHolder;
		/// <summary>
		/// Can be replaced through AssignPositionsTransforms, which has to happen before
		/// CreateFreeSpots to take effect.
		/// </summary>
		[SerializeField] private Transform[] positionsInZone = new Transform[2];
		private List<Vector2> positions = new List<Vector2>();

		private List<Spot> allSpots = new List<Spot>();
		private const int LOCKED_SPOTS = 1;

		public List<Spot> AllSpots => allSpots;

		public void AssignPositionsTransforms(Transform[] positions)
		{
			positionsInZone = positions;
		}

		/// <summary>
		/// Appends world positions read at call time, so later movement of the transforms is not
		/// reflected. Calling it twice adds duplicate spots.
		/// </summary>
		public void CreateFreeSpots()
		{
			for (int i = 0, len = positionsInZone.Length; i < len; i++)
				allSpots.Add(new Spot(positionsInZone[i].position));
		}

		public void AssignExtraPositions(List<Vector2> newPositions)
		{
			for (int i = 0, len = newPositions.Count; i < len; i++)
				allSpots.Add(new Spot(newPositions[i]));
		}

		public List<Vector2> GetMyPostions()
		{
			List<Vector2> myPostions = new List<Vector2>();
			for (int i = 0, length = positionsInZone.Length; i < length; i++)
			{
				myPostions.Add(positionsInZone[i].position);
			}
			return myPostions;
		}

		/// <summary>
		/// Each pass picks the nearest spot to the zone centre that is not yet priority and marks
		/// it. For spots at squared distances 4, 1 and 9 with two survivors, the spots at 1 and
		/// then 4 are marked. It stops early once every spot is priority.
		/// </summary>
		public void DefineSpotsForSurvivors(int surviovors)
		{
			var zonePosition = (Vector2)transform.position;
			for (int i = 0; i < surviovors; i++)
			{
				var nearestZonePosition = allSpots.Where(x => !x.IsSurvivorPriority).FirstOrDefault();
				if (nearestZonePosition == null)
					break;
				for (int n = 0; n < allSpots.Count; n++)
				{
					if (!allSpots[n].IsSurvivorPriority &&
						Vector2.SqrMagnitude(allSpots[n].Position - zonePosition) <
						Vector2.SqrMagnitude(nearestZonePosition.Position - zonePosition))
					{
						nearestZonePosition = allSpots[n];
					}
				}
				nearestZonePosition.IsSurvivorPriority = true;
			}
		}

		/// <summary>
		/// Survivors take the first empty priority spot in list order. Other actors get a random
		/// empty non-priority spot. If none is left, they may use a priority spot, but only while
		/// at least two spots are empty, which keeps the last empty spot free.
		/// </summary>
		public Vector2 GetPositionInZone(IBoardActor whoTakes, out bool placeAvaliable)
		{
			var type = whoTakes.ActorType;
			placeAvaliable = true;
			Spot spot = null;
			if (type == ActorType.SURVIVOR)
			{
				spot = allSpots.Where(x => x.IsEmpty && x.IsSurvivorPriority).FirstOrDefault();
			}
			else
			{
				var emptyCount = allSpots.Where(x => x.IsEmpty).Count();
				var emptryNormalCount = allSpots.Where(x => x.IsEmpty && !x.IsSurvivorPriority).Count();
				if (emptryNormalCount > 0)
				{
					spot = allSpots.Where(x => x.IsEmpty && !x.IsSurvivorPriority)
								.OrderBy(n => Random.value).FirstOrDefault();
				}
				else if (emptyCount > 0 && emptyCount > 1)
				{
					spot = allSpots
						.Where(x => x.IsEmpty)
						.OrderBy(n => Random.value).FirstOrDefault();
				}
			}
			if (spot != null)
			{
				spot.TakenBy = whoTakes;
				return spot.Position;
			}
			placeAvaliable = false;
			return transform.position;
		}
		/// <summary>
		/// Follows the same rules as GetPositionInZone for non-survivors, but prefers spots in the
		/// half of the zone facing referencePosition.
		/// </summary>
		public Vector2 GetPositionForZombieInCloserHalfOfZone(IBoardActor whoTakes, Vector2 referencePosition, out bool placeAvaliable)
		{
			placeAvaliable = true;
			Spot spot = null;

			int emptyCount = allSpots.Where(x => x.IsEmpty).Count();
			int emptryNormalCount = allSpots.Where(x => x.IsEmpty && !x.IsSurvivorPriority).Count();

			if (emptryNormalCount > 0)
			{
				spot = allSpots
					.Where(spot => spot.IsEmpty && !spot.IsSurvivorPriority)
					.OrderBy(spot =>
					{
						// Random.value lies in [0, 1], so adding 1000 sorts every far-half spot
						// after every closer-half spot while keeping random order within each
						// half.
						var value = Random.value;
						if (!IsInCloserHalfOfZone(spot.Position, referencePosition))
							value += 1000;
						return value;
					})
					.FirstOrDefault();
			}
			else if (emptyCount > 0 && emptyCount > 1)
			{
				spot = allSpots
						.Where(x => x.IsEmpty)
						.OrderBy(n => Random.value).FirstOrDefault();
			}
			if (spot != null)
			{
				spot.TakenBy = whoTakes;
				return spot.Position;
			}

			placeAvaliable = false;
			return transform.position;
		}

		/// <summary>
		/// Compares along the axis where the reference lies farthest from the zone centre. For
		/// example, with the zone at (0,0) and the reference at (10,2), the x axis is used: a spot
		/// at (1,3) is 9 away against the centre's 10, so it is in the closer half.
		/// </summary>
		bool IsInCloserHalfOfZone(Vector2 spotPosition, Vector2 referencePosition)
		{
			var vectorToRef = referencePosition - (Vector2)transform.position;
			var absX = Mathf.Abs(vectorToRef.x);
			var absY = Mathf.Abs(vectorToRef.y);

			float distToRef;
			float currentDist;
			if (absX > absY)
			{
				distToRef = Mathf.Abs(referencePosition.x - spotPosition.x);
				currentDist = Mathf.Abs(referencePosition.x - transform.position.x);
			}
			else
			{
				distToRef = Mathf.Abs(referencePosition.y - spotPosition.y);
				currentDist = Mathf.Abs(referencePosition.y - transform.position.y);
			}

			return distToRef < currentDist;
		}

		/// <summary>
		/// Frees only the first spot held by this actor.
		/// </summary>
		public void ReleaseSpot(IBoardActor whoLeaves)
		{
			var spot = allSpots.Where(x => x.TakenBy == whoLeaves).FirstOrDefault();
			if (spot != null)
				spot.TakenBy = null;
		}

		/// <summary>
		/// Survivors may use any empty spot here, including non-priority ones. Any other actor type
		/// always gets false.
		/// </summary>
		public bool IsFreeSpotInZone(IBoardActor whoAsks)
		{
			if (whoAsks.ActorType == ActorType.SURVIVOR)
				return allSpots.Where(x => x.IsEmpty).Count() > 0;
			return false;
		}


		/// <summary>
		/// In play mode, priority spots are drawn green and the rest red. In edit mode, the
		/// children of a "zonePositions" child transform are drawn instead.
		/// </summary>
		public void OnDrawGizmos()
		{
			if (Application.isPlaying)
			{
				foreach (var spot in allSpots)
				{
					if (spot.IsSurvivorPriority)
						Gizmos.color = Color.green;
					else
						Gizmos.color = Color.red;
					Gizmos.DrawWireSphere(spot.Position, .8f);
				}
			}
			else
			{
				var parent = transform.Find("zonePositions");
				foreach (Transform item in parent)
				{
					Gizmos.color = Color.cyan;
					Gizmos.DrawWireSphere(item.transform.position, .8f);
				}
			}
		}
		public class Spot
		{
			Vector2 _position;
			bool _empty;
			bool _survivorPriotity;
			IBoardActor _takenBy;

			public Spot(Vector2 spotPosition)
			{
				_position = spotPosition;
				_empty = true;
			}

			public Vector2 Position => _position;

			/// <summary>
			/// Emptiness is worked out from TakenBy alone.
			/// </summary>
			public bool IsEmpty => (null == TakenBy);
			public bool IsSurvivorPriority
			{
				get { return _survivorPriotity; }
				set { _survivorPriotity = value; }
			}

			public IBoardActor TakenBy { get => _takenBy; set => _takenBy = value; }
		}
	}
}
