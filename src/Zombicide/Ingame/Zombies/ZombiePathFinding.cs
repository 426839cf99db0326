/*
 * Finds a zombie's next move by searching outward over all map zones from the destination,
 * Dijkstra-style with cost 1 per link. Each search resets every node: the destination starts at
 * distance 0 and every other zone at 100. It then repeatedly takes the lowest-distance node and
 * relaxes its neighbors. When a relaxation reaches the start zone, the node being expanded is a
 * first step, and equal-cost ties add further first-step options to moveZones. A search over ANY
 * connections runs first; if it never reaches the start, the search is rebuilt and run over WALK
 * connections only.
 */
using System.Collections.Generic;
using Selrolor.Zombicide.Ingame;
using Selrolor.Zombicide.Ingame.Map;
using Selrolor.Zombicide.Ingame.BoardParts;
using UnityEngine;

namespace Selrolor.Zombicide.Ingame.Zombies
{
	public class ZombiePathFinding
	{
		List<BoardZone>		allZones;

		List<BoardZone>		moveZones = new List<BoardZone>();	// move zone container

				
		List<Node>	openList = new List<Node>();

		
		/// <summary>
		/// Named in reverse: startNode holds the destination zone and endNode the mover's starting
		/// zone, because the search grows from the destination.
		/// </summary>
		Node		startNode;
		Node		endNode;
		int			distanceToDestination;

		private struct Node
		{
			public BoardZone    zone;
			public int dist { get; set; }
			public BoardZone    parent ;
			public List<BoardZone>    prev;

			public Node(BoardZone _zone)
			{
				zone = _zone;
				dist = 100;
				prev = new List<BoardZone>();
				parent = null;
			}
		}


		
		
		
		public ZombiePathFinding()
		{
			Init();
		}
		
		void Init()
		{
			// The zone list is read once at construction, so the controller and its info holder
			// must exist by then.
			allZones = BoardGameController.Instance.BoardInfoHolder.AllMapZones;
		}

		
		
		public List<BoardZone> GetMoveZones(BoardZone startZone, BoardZone endZone, out int distance)
		{

    		// The same moveZones list is returned every time and is cleared by the next call, so
    		// copy it if it must persist.
    		moveZones.Clear();
			
			CreateOpenList(startZone,
			            	endZone);

			distance = 0;
			// Same zone gives [endZone] with distance 0; the open list built above is unused in
			// that case.
			if(startZone == endZone) {
				moveZones.Add(endZone);
				return moveZones;
			}
			
			if(Search(true))
			{
				distance = distanceToDestination;		
				return moveZones;
			}
			
			// Rebuilt because the first search drained the open list and changed distances.
			CreateOpenList(startZone,
			            	endZone);

			Search(false);
			distance = distanceToDestination;
			return moveZones;
		}


		
		
		void CreateOpenList(BoardZone startZone,
                            BoardZone endZone)
		{
			openList.Clear ( ) ;
			

			for(int i = 0; i < allZones.Count; i ++)
			{
				if(allZones[i] != endZone)
				{
					if(allZones[i] == startZone)
					{
						endNode = new Node(allZones[i]);
						openList.Add(endNode);
					}
					else
					{
						openList.Add(new Node(allZones[i]));
					}
				}
				else
				{
					startNode =new Node(allZones[i]);
					startNode.dist = 0;
					openList.Add(startNode);
				}
			}
		}

		
		

		
		bool Search(bool checkDoors)
		{
			bool toReturn = false;
			
	
			while(openList.Count > 0)
			{				
				Node	curentNode = new Node();

				// Any node under 200 can be picked, including unreached ones at 100. The loop
				// therefore drains the whole list, and unreached nodes change nothing since their
				// cost of 101 never improves on 100.
				curentNode.dist = 200;
				
			
				for(int i = 0; i < openList.Count; i ++)
				{
					if(openList[i].dist < curentNode.dist)
					{
						curentNode = openList[i];
					}
				}
				
				
				openList.Remove(curentNode);
				
                BoardZone.ConnectionType zoneConnectionType = checkDoors
                    ? BoardZone.ConnectionType.ANY
                    : BoardZone.ConnectionType.WALK;
				List <BoardZone> neighbours = curentNode.zone.GetNeighborZones(zoneConnectionType);
				
				foreach (BoardZone Child in neighbours)
				{
					int cost = curentNode.dist + 1;
					
					int childIndex = openList.FindIndex(x => x.zone == Child);
					
					
					
					if(childIndex != -1)
					{
						
						if(cost < openList[childIndex].dist)
						{
							
							Node   childNode = openList[childIndex];

							childNode.dist = cost;
							
							// prev is rebuilt as the parent's chain plus the parent, giving the
							// zones from the destination up to this node.
							childNode.prev.Clear();
							
							foreach(BoardZone tmpZone in curentNode.prev)
							{
								childNode.prev.Add(tmpZone);
							}
							
							childNode.prev.Add(curentNode.zone);
							
							openList [childIndex] = childNode;
							
							
							if(Child == endNode.zone)
							{
								// Stores the parent's distance, not cost. For example, start S,
								// step A and destination D give moveZones [A] and distance 1; if S
								// touches D directly, the step is D with distance 0.
								distanceToDestination = curentNode.dist;
								
								
								moveZones.Add(curentNode.zone);

								toReturn = true;
								endNode = openList [childIndex];
							}
							
							continue;
							
						}
					}

					// A second neighbor reaching the start at the same cost is an equally short
					// first step and is added as another option.
					if(childIndex != -1 && cost == openList [childIndex].dist && Child == endNode.zone)
					{	
								
						moveZones.Add(curentNode.zone);
					}
				}
			}
			return toReturn;
		}
	}

}
