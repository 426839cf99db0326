using System.Collections.Generic;
using Selrolor.Zombicide.Ingame.Map;
using UnityEngine;

namespace Selrolor.Zombicide.Ingame
{
	// How much a zone matters for the camera
	public class ZoneImportanceData
	{
		// Weights of survivor and zombie positions, tuned from the debug options
		public static float CharacterImportance = 1f;

		public static float ZombieImportance = 1f;

		public ZoneImportanceData(BoardZone zone)
		{
			this.Zone = zone;
			this.Positions = new List<Vector2>();
			this.HasAnyZombies = zone != null && zone.GetZoneZombies().Count > 0;
		}

		public BoardZone Zone { get; private set; }

		public float Importance { get; set; }

		public List<Vector2> Positions { get; set; }

		public bool HasAnyZombies { get; set; }

		public void AddCharacterPosition(Vector2 position)
		{
			this.Positions.Add(position);
			this.Importance += CharacterImportance;
		}

		public void AddZombiePosition(Vector2 position)
		{
			this.Positions.Add(position);
			this.Importance += ZombieImportance;
			this.HasAnyZombies = true;
		}
	}
}
