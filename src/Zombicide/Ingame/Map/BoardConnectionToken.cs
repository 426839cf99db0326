/*
 * Links two board zones through a connector whose ends are the zoneA and zoneB transforms.
 * SetUpConnector resolves the zone under each end and, only when both ends sit on a collider,
 * stores them as zone1 and zone2 and calls AddNeighbors. Subclasses override AddNeighbors to
 * register the link with different flags and override GetConnectorType to report their kind.
 * DefineDirection turns the offset between the ends into a direction. OnDrawGizmos draws the link
 * in the editor, coloring each end green when it lies on a zone.
 */
using System;
using Selrolor.Zombicide.Ingame.BoardTokens;
using UnityEngine;

namespace Selrolor.Zombicide.Ingame.Map
{
	public class BoardConnectionToken : BoardToken
	{
		public enum Type
		{
			STANDARD,
			DOOR,
			BARRICADE
		}
	    
		public Transform zoneA;
		public Transform zoneB;
	    
		
		public enum Direction
		{
			Up,
			Right,
			Down,
			Left
		}
		
		/// <summary>
		/// These stay null until SetUpConnector finds a zone under both ends; AddNeighbors in every
		/// subclass dereferences them.
		/// </summary>
		public BoardZone zone1 { get; private set; }
		public BoardZone zone2 { get; private set; }
		

		public void SetUpConnector()
		{
			// Both ends must hit a collider in mask 256; otherwise no zones are stored and no
			// neighbor links are made.
			Collider2D col1 = Physics2D.OverlapPoint(zoneA.position, 256);
			Collider2D col2 = Physics2D.OverlapPoint(zoneB.position, 256);

			if (col1 != null && col2 != null)
			{
				zone1 = GeneralHelpers.GetZoneInPosition(zoneA.position);
				zone2 = GeneralHelpers.GetZoneInPosition(zoneB.position);

				AddNeighbors();
			}
		}

		public virtual Type GetConnectorType()
		{
			return Type.STANDARD;
		}

		public virtual void AddNeighbors()
		{
			zone1.AddNeighbor(zone2, this, DefineDirection(zoneA.position, zoneB.position), zoneA.position, zoneB.position,
				        true, true);
			zone2.AddNeighbor(zone1, this, DefineDirection(zoneB.position, zoneA.position), zoneB.position, zoneA.position,
				        true, true);
		}
		
		
		public Direction DefineDirection(Vector3 basePosition, Vector3 neighborPositon)
		{
			Direction dir = Direction.Up;
			
			// Vertical wins only when the y gap exceeds 1 unit. For example, base (0,0) with
			// neighbor (0.5,-3) gives Down, while neighbor (-2,0.5) gives Left.
			if (Math.Abs(basePosition.y - neighborPositon.y) > 1)
			{
				if(basePosition.y > neighborPositon.y){
					dir = Direction.Down;
				}
				else{
					dir = Direction.Up;
				}
			}
			else if(basePosition.x > neighborPositon.x){
				dir = Direction.Left;
			}
			else{
				dir = Direction.Right;
			}
			return dir;
		}

		public void OnDrawGizmos()
		{
			// Ends are looked up here by child name, while the wire spheres below use the
			// serialized zoneA and zoneB fields.
			Transform zone1 = transform.Find("zoneA");
			Transform zone2 = transform.Find("zoneB");
            
			Gizmos.color = Color.green;
			Gizmos.DrawLine(zone1.position, zone2.position);


			Gizmos.color = Color.red;
			if (Physics2D.OverlapPoint(zone1.position, 256) != null)
			{
				Gizmos.color = Color.green;
			}
			Gizmos.DrawWireSphere(zoneA.position, 0.2f);

			Gizmos.color = Color.red;
			if (Physics2D.OverlapPoint(zone2.position, 256) != null)
			{
				Gizmos.color = Color.green;
			}
			Gizmos.DrawWireSphere(zoneB.position, 0.2f);
		}
	}
}
