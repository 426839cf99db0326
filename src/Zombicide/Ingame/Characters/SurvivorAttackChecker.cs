/*
 * Works out which board zones a character can attack with a weapon, and whether that weapon can be
 * used once reloading is taken into account. GetPossibleAttackZones may include the character's
 * own zone. From a building it adds every shoot-connected neighbour, then walks each of four
 * directions along shoot links up to the skill-adjusted maximum range.
 * WeaponPossibleToAttackIncludingReload checks readiness first, then whether a reload action is
 * available, then compares action costs.
 */
using System.Collections.Generic;
using Selrolor.Zombicide.Ingame.Map;
using UnityEngine;

namespace Selrolor.Zombicide.Ingame.Characters
{
	public class SurvivorAttackChecker
	{
		public List<BoardZone> GetPossibleAttackZones(BoardCharacter character, IBoardWeapon weapon)
		{
			BoardZone characterZone = character.GetZone();
			List<BoardZone> possibleShootingZones = new List<BoardZone>();
		
			if (weapon == null)
				return possibleShootingZones;
		
			int minimalWeaponRange = weapon.Level.Stats.MinRange;
			int maximalWeaponRange = WeaponWithSkillsHelper.MaxRangeWithSkills(weapon, character);
		
			// A minimum range of 0 or less lets the weapon hit the zone the character stands in.
			if (minimalWeaponRange < 1)
			{
				possibleShootingZones.Add(characterZone);
			}

			if (maximalWeaponRange > 0)
			{
				if (characterZone.IsBuilding())
				{
					var shootingZones = characterZone.GetNeighborZones(BoardZone.ConnectionType.SHOOT).ToArray();
					foreach (var shootingZone in shootingZones)
					{
						possibleShootingZones.Add(shootingZone);
					}
				}

				// Casting 0 to 3 relies on the first four Direction values being the four walking
				// directions.
				for (int i = 0; i < 4; i++)
				{
					BoardConnectionToken.Direction dir =
						(BoardConnectionToken.Direction) i;
					BoardZone possibleShootingZone =
						characterZone.GetNeighborZoneInDirection(dir, BoardZone.ConnectionType.SHOOT);
					if (possibleShootingZone != null)
					{
						possibleShootingZones.Add(possibleShootingZone);
					
						// A building zone is included but blocks the line, so nothing behind it is
						// added.
						if(possibleShootingZone.IsBuilding())
							continue;
					
						// first indexes the zone just added, and each pass extends from the zone
						// added last. Example: with max range 3, j=0 reads the range-1 zone and
						// adds range 2, and j=1 reads that zone and adds range 3.
						int first = possibleShootingZones.Count -1;
						for (int j = 0; j < maximalWeaponRange - 1; j++)
						{
						
							BoardZone distancedShootingZone = possibleShootingZones[first+j].GetNeighborZoneInDirection(dir, BoardZone.ConnectionType.SHOOT);
							if (distancedShootingZone != null)
							{
								possibleShootingZones.Add(distancedShootingZone);
							}
							else
							{
								break;
							}

											
							if(distancedShootingZone.IsBuilding())
								break;
						}
					}
				}
			}

			return possibleShootingZones;
		}

		public static bool WeaponPossibleToAttackIncludingReload(BoardCharacter character, IBoardWeapon weapon)
		{
			if (weapon == null)
				return false;
			
			if(weapon.Reloading.IsReadyToShoot)
				return true;
			
			// Returns true when the first action type that would pay for one reload is Relload
			// itself.
			if(character.ActionPointsInfo.ActionTypesToUse(1,ActionType.Relload)[0] == ActionType.Relload)
				return true;
			
			int rangedCost = character.ActionPointsInfo.MaxCostOfAction(ActionType.Basic);
			int combatCost = character.ActionPointsInfo.MaxCostOfAction(ActionType.Combat);
			

			// The check passes when rangedCost is above 1, or when it is positive and below
			// combatCost. Example: ranged 1 and combat 2 gives true, while ranged 1 and combat 1
			// gives false.
			if (rangedCost > 1 || (combatCost > rangedCost && rangedCost > 0))
			{
				return true;
			}
			return false;
		}
	}
}
