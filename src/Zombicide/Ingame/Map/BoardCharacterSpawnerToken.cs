/*
 * Places each given character at a random spot inside the zone under this token, registers it with
 * that zone, then deactivates the token. It does nothing when no zone is found.
 */
using System.Collections.Generic;
using Selrolor.Zombicide.Ingame.BoardTokens;
using UnityEngine;

namespace Selrolor.Zombicide.Ingame.Map
{
	public class BoardCharacterSpawnerToken : BoardToken
	{
		
		public void Spawn(List<BoardCharacter> charactersToSpawn)
		{
			
			BoardZone zoneForSpawn = GetZone();
			
			if (null == zoneForSpawn)
			{
				return;
			}
			
			foreach (var character in charactersToSpawn)
			{
				bool spawnInZone;
				character.transform.position = GeneralHelpers.FindRandomPlaceInZone(zoneForSpawn, character, out spawnInZone);
				zoneForSpawn.AddCharacter(character);
			}

			gameObject.SetActive(false);
		}
	}
}
