/*
 * Computes, with a Dijkstra-style search, the walking cost from a character's zone to every zone
 * on the map. GetAllMoveNodes loads all map zones, runs SearchForPaths from the zone under the
 * character and returns finalNodes as an array. SearchForPaths builds one Node per zone, copies
 * the nodes into finalNodes and sets each cost to the zone's zombie count. It then repeatedly
 * settles the open node with the lowest dist and relaxes its walk neighbours. openList, finalNodes
 * and startNode are instance state that every call clears and rebuilds.
 */
using System.Collections.Generic;
using Selrolor.Zombicide.Ingame.Map;
using UnityEngine;
using Selrolor.Zombicide.Constants;

namespace Selrolor.Zombicide.Ingame.Characters
{
	public class SurvivorPathFinder
	{
		private List<BoardZone> allZones;
		
		List<Node> openList = new List<Node>();
		List<Node> finalNodes = new List<Node>();
		
		Node startNode;

		/// <summary>
		/// Node is a value type, so every edit is made on a copy and written back into the list.
		/// prev is a reference, so those copies share the same list.
		/// </summary>
		public struct Node
		{
			public BoardZone zone;
			float distValue;
			public bool canBeVisited;
			public BoardZone parent;
			public List<BoardZone> prev;
			
			int costValue;

			//constructor, starting
			public Node(BoardZone _zone)
			{
				this.zone = _zone;
				// Unreached zones keep dist 100, which is below the 200 sentinel used when picking
				// the next node.
				this.distValue = 100;
				canBeVisited = false;
				this.prev = new List<BoardZone>();
				parent = null;
				this.costValue = 1;
			}

			public float dist
			{
				get
				{
					return distValue;
				}
				set
				{
					distValue = value;	
				}
			}
			
			public int cost
			{
				get
				{
					return costValue;
				}
				set
				{
					costValue = value;	
				}
			}

		};


		public Node[] GetAllMoveNodes(BoardCharacter character)
		{
			allZones = BoardGameController.Instance.BoardInfoHolder.AllMapZones;
			List<Node> nodesToReturn = new List<Node>();
			SearchForPaths(GeneralHelpers.GetZoneInPosition(character.transform.position),character);
			
			foreach (Node n in finalNodes)
			{
				nodesToReturn.Add(n);
			}				
			
			return nodesToReturn.ToArray();
		}

		void SearchForPaths(BoardZone startZone, BoardCharacter character)
		{
			CreateOpenList(startZone);
			CreateFinalList();
			SetUpCosts();
			
			while (openList.Count > 0)
			{			
				// Every open node's dist is at most 100, so a real node always replaces this 200
				// sentinel. On ties, the earliest node in the list wins.
				Node minDistance = new Node();
				minDistance.dist = 200 ;
				
				//distance 
				foreach (Node n in openList)
				{
					if (n.dist < minDistance.dist)
					{
						minDistance = n;
					}
				}
				
				openList.Remove(minDistance);

				List<BoardZone> nextZones = minDistance.zone.GetNeighborZones(BoardZone.ConnectionType.WALK);
				//iteriate
				foreach (BoardZone z in nextZones)
				{
					//calculate distance based on cost
					float distance = minDistance.dist + CostIncludingSkills(minDistance.cost, character);
					int neighbourNodeIndex = openList.FindIndex(x => x.zone == z);

					// Zones already settled, having been removed from openList, are not updated
					// again.
					if (neighbourNodeIndex == -1)
					{
						continue;
					}
					
					if(distance < openList[neighbourNodeIndex].dist)
					{
						Node n = openList[neighbourNodeIndex];
						n.dist = distance;
						n.canBeVisited = true;
						n.prev.Clear();
						foreach (BoardZone prevat in minDistance.prev)
						{
							n.prev.Add(prevat);
						}
						n.prev.Add(minDistance.zone);

						openList[neighbourNodeIndex] = n;
						// finalNodes is updated as well, so it keeps the best result after the
						// node leaves openList.
						finalNodes[finalNodes.FindIndex(x => x.zone == z)] = n;
					}
				}

			}
			
			int cou = finalNodes.Count;
			
			for (int i = 0; i < cou; i++)
			{
				Node n = finalNodes[i];
				// Fractional distances are rounded up, for example 1.5 becomes 2. The start zone
				// ends with cost 0 and unreached zones with cost 100.
				n.cost = (int)Mathf.Ceil(n.dist);
				finalNodes[i] = n;
			}
		}
		

		void CreateOpenList(BoardZone startZone)
		{
			openList.Clear();
			
			foreach (BoardZone z in allZones)
			{
				if (z == startZone)
				{
					startNode = new Node(z);
					startNode.dist = 0;
					openList.Add(startNode);
				}
				else
				{	
					openList.Add(new Node(z));
				}
			}
		}

		void CreateFinalList()
		{
			finalNodes.Clear();
			for (int i = 0; i < openList.Count; i++)
			{
				finalNodes.Add(openList[i]);
			}
		}

		void SetUpCosts()
		{
			int len = openList.Count;
			for (int i = 0; i < len; i++)
			{
				Node n = openList[i];
				n.cost = openList[i].zone.GetZoneZombies().Count;
				openList[i] = n;
			}
		}

		/// <summary>
		/// slippery subtracts its MainValue from the zombie count, with a floor of 0. plus_zone
		/// replaces the +1 step with 1/(1+MainValue), computed in decimal. Example: 3 zombies,
		/// slippery 1 and plus_zone 1 give 2 + 0.5 = 2.5.
		/// </summary>
		float CostIncludingSkills(int costOfLeaving, BoardCharacter character)
		{
			float cost = costOfLeaving;
			if (character.Skills.HasSkill(ConstantsSkills.Skill.slippery))
			{
				cost -= character.Skills.GetSkillByType(ConstantsSkills.Skill.slippery).MainValue;
				if (cost < 0)
				{
					cost = 0;
				}
			}
			
			if (character.Skills.HasSkill(ConstantsSkills.Skill.plus_zone))
			{
				
				cost += (float)(1m / (decimal)(1 + character.Skills.GetSkillByType(ConstantsSkills.Skill.plus_zone).MainValue));
			}
			else
			{
				cost += 1;
			}
			
			return cost;
		}
	}
}
