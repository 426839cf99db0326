/*
 * Represents a door between two zones that starts closed and, when opened, reveals the building
 * behind it. DefineBuilding walks walkable neighbors from the building-side zone to collect every
 * connected building zone, then hides or closes them depending on whether anyone is inside. On a
 * first opening, OpenDoor either pans the camera over those zones and then opens and spawns, or
 * opens and spawns at once. When both zones were already opened, it just reopens and calls back
 * after a second. SetAsOpen opens the link from both zones, swaps to the open sprite and marks
 * each collected zone opened.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DarkTonic.MasterAudio;
using Selrolor.Zombicide.Ingame.Missions.Goals;
using Selrolor.Zombicide.Ingame.UI;
using UnityEngine;

namespace Selrolor.Zombicide.Ingame.Map
{
	public class BoardDoorToken : BoardConnectionToken , IChangeStatus, IGoalColorize, IGoalRelated
	{
	    private const string SOUND_OPEN_ID = "door_open";

        [Serializable]
		public struct doorSprites
		{
			public Sprite closed;
			public Sprite opened;
		}

		[SerializeField] private SpriteRenderer spriteRenderer;
		[SerializeField] private LockedConnectorIcon lockedDoorIcon;
		[SerializeField] private doorSprites[] spritesOfDoors;

		private Sprite _openedDoor;
		private Sprite _closedDoor;
		private bool _closed = true;
		private bool _openAtStart;
		private bool _missionRelated;
		private string _overrideMessageKey;
		/// <summary>
		/// Filled only by DefineBuilding. OpenDoor, SpawnFromBuilding and SetAsOpen work on
		/// whatever it holds, which is an empty list if DefineBuilding has not run.
		/// </summary>
		private List<BoardZone> _buildingZones = new List<BoardZone>();
		private Action _callbackAfterOpen;
		
		public bool OpenAtStart
		{
			get { return _openAtStart; }
			set { _openAtStart = value; }
		}

		public bool IsGoalRelated
		{
			get => _missionRelated;
			set => _missionRelated = value;
		}

		public string OverrideMessageKey
		{
			get => _overrideMessageKey;
			set => _overrideMessageKey = value;
		}

		private void Awake()
		{
			// Only the first sprite pair is used, so the array needs at least one entry or this
			// line throws.
			_openedDoor = spritesOfDoors[0].opened;
			_closedDoor = spritesOfDoors[0].closed;
			lockedDoorIcon.gameObject.SetActive(true);
		}

		public override Type GetConnectorType()
		{
			return Type.DOOR;
		}

		public override void AddNeighbors()
		{
			zone1.AddNeighbor(zone2, this, DefineDirection(zoneA.position, zoneB.position), zoneA.position, zoneB.position, false, false);
			zone2.AddNeighbor(zone1, this, DefineDirection(zoneB.position, zoneA.position), zoneB.position, zoneA.position, false, false);

			lockedDoorIcon.SetUp(zone1, zone2);
		}
		

		
		//generates a list of building zones
		public void DefineBuilding()
		{
			// When both zones are buildings, zone1 is chosen as the starting point.
			BoardZone buildingZone = (zone1.IsBuilding()) ? zone1 : zone2;
			
			Queue<BoardZone> zonesQueue = new Queue<BoardZone>();
			
			bool anybodyInThere = false;
			
			zonesQueue.Enqueue(buildingZone);
			_buildingZones.Add(buildingZone);
			
			if (buildingZone.GetZoneCharacters().Count > 0)
			{
				anybodyInThere = true;
			}

			// Breadth-first walk over WALK connections: each dequeued zone adds its building
			// neighbors not yet collected. The list ends up holding every building zone reachable
			// from the starting zone that way.
			while (zonesQueue.Count > 0)
			{
				BoardZone curentZone = zonesQueue.Dequeue();

				List<BoardZone> neighbors = curentZone.GetNeighborZones(BoardZone.ConnectionType.WALK);
				foreach (BoardZone zone in neighbors)
				{
					if (zone.IsBuilding() == false || _buildingZones.Contains(zone)) continue;
                    
					if (zone.GetZoneCharacters().Count > 0)
					{
						anybodyInThere = true;
					}

					_buildingZones.Add(zone);
					zonesQueue.Enqueue(zone);
				}
			}
			
			// One occupied zone decides for the whole building. For example, with three zones and
			// a character only in the second, all three get HideBuildingHiding instead of
			// SetAsClosed.
			if (anybodyInThere)
			{
				for (int i = 0 , count = _buildingZones.Count; i < count; i++)
				{
					_buildingZones[i].HideBuildingHiding();
				}
			}
			else
			{
				for (int i = 0 , count = _buildingZones.Count; i < count; i++)
				{
					_buildingZones[i].SetAsClosed();
				}
			}
		}
		
		public void Init()
		{
			if (OpenAtStart)
			{
				SetAsOpen(true);
			}
		}

		public void ShowAndChangeStatus(Action callbackAfterChange)
		{
			OpenDoor(true, callbackAfterChange);
		}
		
		public void OpenDoor(bool triggerCameraMovement = false, Action callback = null)
		{
			// Stored before branching so the immediate path, the post-pan path and the delayed
			// path all invoke the same callback. A later call replaces one still pending.
			_callbackAfterOpen = callback;
			
			// This counts as a first opening unless both zones report WasOpened; only first
			// openings spawn from the building.
			if (!zone1.WasOpened() || !zone2.WasOpened())
			{
				if (triggerCameraMovement)
				{
					var list = new BoardZone[_buildingZones.Count];
					var listVector = new Vector2[_buildingZones.Count];
					_buildingZones.CopyTo(list);

					for (int i = 0; i < list.Length; i++)
					{
						listVector[i] = _buildingZones[i].transform.position;
					}

					// The camera frames every building zone position, and BuildingShowed continues
					// once the pan finishes.
					CameraMover.Instance.ShowAllPositions(listVector, false, BuildingShowed);
				
				}
				else
				{
					SetAsOpen();
					
					SpawnFromBuilding();
					_callbackAfterOpen?.Invoke();
				}
				
			}

			//already open
			else
			{
                if (triggerCameraMovement)
                {
                    CameraMover.Instance.MoveToTarget(transform.position, null);
                }
                
				SetAsOpen();
				// An already-open door still calls back after a one-second wait rather than
				// immediately.
				StartCoroutine(DelayWhenAlreadyOpened());
			}
		}

		private IEnumerator DelayWhenAlreadyOpened()
		{
			yield return new WaitForSeconds(1);
			_callbackAfterOpen?.Invoke();
		}

		private void BuildingShowed()
		{
			SetAsOpen();
			SpawnFromBuilding();
			
			// Invoke resolves the method by name, so renaming CallBackAfterSpawn makes this call
			// find nothing.
			Invoke("CallBackAfterSpawn", 1);
		}

		
		
		private void CallBackAfterSpawn()
		{
			_callbackAfterOpen?.Invoke();
		}
		
		private void SpawnFromBuilding()
		{
			var list = new BoardZone[_buildingZones.Count];
			// The spawner receives a separate array holding the collected zones.
			_buildingZones.CopyTo(list);
			
			BoardGameController.Instance.BoardGameSpawnerManager.SpawnFromRooms(list);
		}

		/// <summary>
		/// silent suppresses only the sound; Init passes true for doors that open at start.
		/// </summary>
		public void SetAsOpen(bool silent = false)
		{
			lockedDoorIcon.Hide();
			zone1.OpenDoorConnection(zone2, this);
			zone2.OpenDoorConnection(zone1, this);
			_closed = false;
			spriteRenderer.sprite = _openedDoor;

			if (!silent)
			{
                MasterAudio.PlaySoundAndForget(SOUND_OPEN_ID);
			}


		    foreach (var zone in _buildingZones)
		    {
		        zone.SetAsOpened();
		    }
		}

		public bool IsClosed()
		{
			return _closed;
		}

		public bool CanBeOpened()
		{
			return !_missionRelated;
		}

		public List<BoardZone> GetBuildingZones()
		{
			return _buildingZones;
		}

		public void ShowHideIcon(bool show)
		{
			// The icon appears only while the door is still closed; every other case hides it.
			if (show && _closed)
			{
				lockedDoorIcon.Show();
			}
			else
			{
				
				lockedDoorIcon.Hide();
			}
		}

		public void Colorize(GoalColor color)
		{
			lockedDoorIcon.Colorize(color);
		}
	}
}
