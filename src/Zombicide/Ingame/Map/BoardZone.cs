/*
 * Holds one board zone and its runtime bookkeeping: neighbor links with walk and shoot flags, the
 * doors and barricades on those links, the zombies and characters inside, and one slot each for an
 * objective, a survivor and a search token. SetUpZone must run before other use, because it caches
 * the required managers, clears overlapping layer-8 objects for street zones, gathers the tiles
 * under the collider and covers buildings with fog. HideBuildingHiding removes that fog and raises
 * OnZoneUncovered. Opening a door or barricade rewrites the matching neighbor as walkable and
 * shootable.
 */
using System;
using System.Collections.Generic;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Ingame.BoardParts;
using Selrolor.Zombicide.Ingame.Zombies;
using Selrolor.Zombicide.Ingame.Characters;
using Selrolor.Zombicide.Ingame.Map;
using UnityEngine;

namespace Selrolor.Zombicide.Ingame.Map
{
    [RequireComponent(typeof(ZonePositionManager))]
    [RequireComponent(typeof(ZoneActionManager))]
    public class BoardZone : BoardPart
    {
        public enum zone
        {
            building = 0,
            street = 1
        }

        /// <summary>
        /// Filter for neighbor queries: ANY ignores the flags, WALK requires walkable and SHOOT
        /// requires shootable.
        /// </summary>
        public enum ConnectionType
        {
            ANY,
            WALK,
            SHOOT
        }

        public zone zoneType;

        [SerializeField]
        private SpriteRenderer spriteRenderer;

        [SerializeField]
        private BoxCollider2D myCollider;

        [SerializeField]
        private GameObject noiseDisplayer;

        [SerializeField]
        private Transform fogPrefab;

        /// <summary>
        /// A fog object created for building zones only. Street zones leave it null.
        /// </summary>
        private GameObject hideImage;

        private bool selected;

        /// <summary>
        /// Set true by SetUpZone and changed through SetActive. It is read through IsActive.
        /// </summary>
        private bool active;

        private bool accesable;

        /// <summary>
        /// True once the zone counts as revealed. Streets start true, while buildings start false
        /// until SetAsOpened or HideBuildingHiding.
        /// </summary>
        private bool alreadyOpened;

        /// <summary>
        /// Filled by SetUpZoneTiles. It stays null until SetUpZone runs.
        /// </summary>
        private BoardTile[] zoneTiles;

        private SurvivorPathFinder.Node pathNode;

        private ZonePositionManager _zonePosManager;

        private ZoneActionManager _zoneActionManager;

        private int noiseLevel;

        private Color avaliableColor = new Color(21f / 255f, 103f / 255f, 0f, 150f / 255f);

        private Color ocuppiedColor = new Color(0f, 82f / 255f, 103f / 255f, 150f / 255f);

        /// <summary>
        /// One entry per neighboring zone when added through AddNeighbor, which replaces an
        /// existing entry for the same zone instead of adding a second.
        /// </summary>
        private List<Neighbor> zoneNeighbors = new List<Neighbor>();

        /// <summary>
        /// Filled by AddNeighbor according to the connector type. Opening a door or barricade
        /// removes it from its list.
        /// </summary>
        private List<BoardDoorToken> zoneDoors = new List<BoardDoorToken>();

        private List<BoardBarricadeToken> zoneBarricades = new List<BoardBarricadeToken>();

        private List<BoardZombie> zoneZombies = new List<BoardZombie>();

        private List<BoardCharacter> zoneCharacters = new List<BoardCharacter>();

        private BoardObjectiveToken objective;

        private BoardSurvivorToken survivor;

        private BoardSearchToken search;

        public ZoneActionManager zoneActionManager
        {
            get { return _zoneActionManager; }
        }

        public ZonePositionManager zonePosManager
        {
            get { return _zonePosManager; }
        }

        public bool IsAccesable { get; set; }

        public event Action OnZoneUncovered;

        public event Action<ICharacter> OnCharacterEntered;

        /// <summary>
        /// Swaps x and y when eulerAngles.z is at, or up to half a degree above, a multiple of 90.
        /// Other angles return localScale unchanged. Example: z = 90 gives (scale.y, scale.x),
        /// while z = 45 gives (scale.x, scale.y).
        /// </summary>
        public Vector2 WorldScale
        {
            get
            {
                return Mathf.Abs(transform.eulerAngles.z)%90f < 0.5f
                    ? new Vector2(transform.localScale.y, transform.localScale.x)
                    : (Vector2)transform.localScale;
            }
        }

        public void SetUpZone(int mapCharacterCount)
        {
            // Both components are guaranteed by RequireComponent. Their caching here is why the
            // manager properties return null before setup.
            _zonePosManager = GetComponent<ZonePositionManager>();
            _zoneActionManager = GetComponent<ZoneActionManager>();
            active = true;
            zonePosManager.CreateFreeSpots();
            spriteRenderer.enabled = false;

            if (zoneType == zone.street)
            {
                CheckIfSharedZone();
            }

            SetUpZoneTiles();

            if (IsBuilding())
            {
                CreateHidingImage();
            }

            // Non-building zones count as opened from the start, so only buildings show fog and
            // wait to be uncovered.
            if (!IsBuilding())
            {
                alreadyOpened = true;
            }

            // Survivor spots are defined after CreateFreeSpots, on the same position manager.
            zonePosManager.DefineSpotsForSurvivors(mapCharacterCount);
        }

        /// <summary>
        /// Parents a fog instance to the zone, centered and unrotated, scaled to 0.15 in x and y.
        /// It is kept in hideImage for HideBuildingHiding.
        /// </summary>
        private void CreateHidingImage()
        {
            var newImage = Instantiate(fogPrefab, transform.position, Quaternion.identity);
            newImage.SetParent(transform);
            newImage.localPosition = Vector3.zero;
            newImage.localRotation = Quaternion.Euler(Vector3.zero);
            newImage.localScale = new Vector3(.15f, .15f, 1f);
            hideImage = newImage.gameObject;
        }

        /// <summary>
        /// Stores the BoardTile of every enabled collider on layer 13 inside the zone's collider
        /// bounds. A collider without that component leaves a null entry, and no hits give an empty
        /// array.
        /// </summary>
        private void SetUpZoneTiles()
        {
            var a = myCollider.bounds.min;
            var b = myCollider.bounds.max;
            var tiles = Physics2D.OverlapAreaAll(a, b, 1 << 13);
            zoneTiles = new BoardTile[tiles.Length];
            for (int i = zoneTiles.Length, j = 0; j < i; j++)
            {
                zoneTiles[j] = tiles[j].GetComponent<BoardTile>();
            }
        }

        /// <summary>
        /// Grows the bounds' size by 0.2, which is 0.1 per side, and immediately destroys every
        /// object whose collider on layer 8 overlaps that area.
        /// </summary>
        private void CheckIfSharedZone()
        {
            var myCollBounds = myCollider.bounds;
            myCollBounds.Expand(0.2f);
            var a = myCollBounds.min;
            var b = myCollBounds.max;
            // The zone's own collider is disabled during the query so it cannot be returned and
            // destroyed with the others, then it is re-enabled.
            myCollider.enabled = false;
            var colliders = Physics2D.OverlapAreaAll(a, b, 1 << 8);
            foreach (var col in colliders)
            {
                DestroyImmediate(col.gameObject);
            }

            myCollider.enabled = true;
        }

        public Vector3 GetPosition()
        {
            return transform.position;
        }

        public BoardTile[] GetZoneTiles()
        {
            return zoneTiles;
        }

        /// <summary>
        /// With checkIfWalkable false, every neighbor is returned; with true, only walkable ones.
        /// Each call builds a new list.
        /// </summary>
        public List<BoardZone> GetNeighborZones(bool checkIfWalkable)
        {
            var neighborZones = new List<BoardZone>();
            foreach (var n in zoneNeighbors)
            {
                if (checkIfWalkable && n.walkable)
                {
                    neighborZones.Add(n.zone);
                }
                else if (!checkIfWalkable)
                {
                    neighborZones.Add(n.zone);
                }
            }

            return neighborZones;
        }

        public List<BoardZone> GetNeighborZones(ConnectionType connection)
        {
            var neighborZones = new List<BoardZone>();
            foreach (var n in zoneNeighbors)
            {
                if (connection == ConnectionType.ANY)
                {
                    neighborZones.Add(n.zone);
                }
                else if (connection == ConnectionType.WALK && n.walkable)
                {
                    neighborZones.Add(n.zone);
                }
                else if (connection == ConnectionType.SHOOT && n.shootable)
                {
                    neighborZones.Add(n.zone);
                }
            }

            return neighborZones;
        }

        /// <summary>
        /// Scans every neighbor and keeps the last entry matching both the direction and the
        /// connection filter, so later entries win. It returns null when nothing matches.
        /// </summary>
        public BoardZone GetNeighborZoneInDirection(BoardConnectionToken.Direction direction, ConnectionType connection)
        {
            BoardZone neighborZone = null;
            for (var i = 0; i < zoneNeighbors.Count; i++)
            {
                if (zoneNeighbors.Count > 0)
                {
                    if (zoneNeighbors[i].direction == direction)
                    {
                        if (connection == ConnectionType.ANY)
                        {
                            neighborZone = zoneNeighbors[i].zone;
                        }
                        else if (connection == ConnectionType.WALK)
                        {
                            if (zoneNeighbors[i].walkable)
                            {
                                neighborZone = zoneNeighbors[i].zone;
                            }
                        }
                        else if (connection == ConnectionType.SHOOT)
                        {
                            if (zoneNeighbors[i].shootable)
                            {
                                neighborZone = zoneNeighbors[i].zone;
                            }
                        }
                    }
                }
            }

            return neighborZone;
        }

        /// <summary>
        /// Returns the zone's own list, so changes made by callers change its neighbors.
        /// </summary>
        public List<Neighbor> GetNeighbors()
        {
            return zoneNeighbors;
        }

        /// <summary>
        /// Drops the first existing entry for zoneToAdd before adding the new one, so repeated
        /// calls for the same zone keep a single entry. The connector must not be null, since its
        /// type is read. It is recorded again on each call, even when an entry is replaced.
        /// </summary>
        public void AddNeighbor(BoardZone zoneToAdd, BoardConnectionToken connector,
            BoardConnectionToken.Direction direction, Vector3 enterPoint, Vector3 exitPoint, bool walkable = true,
            bool shootable = true)
        {
            for (int i = 0; i < zoneNeighbors.Count; i++)
            {
                if (zoneNeighbors[i].zone == zoneToAdd)
                {
                    zoneNeighbors.Remove(zoneNeighbors[i]);
                    break;
                }
            }

            AddConnectorByType(connector);
            zoneNeighbors.Add(new Neighbor(zoneToAdd, walkable, shootable, direction, enterPoint, exitPoint));
        }

        /// <summary>
        /// Casts according to the reported type. Connectors of any other type are not kept in
        /// either list.
        /// </summary>
        private void AddConnectorByType(BoardConnectionToken connector)
        {
            var cType = connector.GetConnectorType();
            if (cType == BoardConnectionToken.Type.DOOR)
            {
                zoneDoors.Add((BoardDoorToken)connector);
            }
            else if (cType == BoardConnectionToken.Type.BARRICADE)
            {
                zoneBarricades.Add((BoardBarricadeToken)connector);
            }
        }

        /// <summary>
        /// Removes only the link. A door or barricade recorded for it stays in its list.
        /// </summary>
        public void RemoveNeighbor(BoardZone zoneToRemove)
        {
            for (var i = 0; i < zoneNeighbors.Count; i++)
            {
                if (zoneNeighbors[i].zone == zoneToRemove)
                {
                    zoneNeighbors.Remove(zoneNeighbors[i]);
                    break;
                }
            }
        }

        /// <summary>
        /// Neighbor is a struct read by value from the list, so the entry is rebuilt whole as
        /// walkable and shootable, keeping its direction and points. The door is removed only if
        /// the neighbor is found.
        /// </summary>
        public void OpenDoorConnection(BoardZone neighbor, BoardDoorToken door)
        {
            for (int i = 0; i < zoneNeighbors.Count; i++)
            {
                if (zoneNeighbors[i].zone == neighbor)
                {
                    zoneNeighbors[i] = new Neighbor(neighbor, true, true, zoneNeighbors[i].direction,
                        zoneNeighbors[i].enterPoint, zoneNeighbors[i].exitPoint);
                    zoneDoors.Remove(door);
                    break;
                }
            }
        }

        /// <summary>
        /// Same as OpenDoorConnection, for barricades and zoneBarricades.
        /// </summary>
        public void OpenBarricadeConnection(BoardZone neighbor, BoardBarricadeToken barricade)
        {
            for (int i = 0; i < zoneNeighbors.Count; i++)
            {
                if (zoneNeighbors[i].zone == neighbor)
                {
                    zoneNeighbors[i] = new Neighbor(neighbor, true, true, zoneNeighbors[i].direction,
                        zoneNeighbors[i].enterPoint, zoneNeighbors[i].exitPoint);
                    zoneBarricades.Remove(barricade);
                    break;
                }
            }
        }

        public List<BoardDoorToken> GetZoneDoors()
        {
            return zoneDoors;
        }

        public List<BoardBarricadeToken> GetZoneBarricades()
        {
            return zoneBarricades;
        }

        /// <summary>
        /// Only resets the flag. The fog is not shown again.
        /// </summary>
        public void SetAsClosed()
        {
            alreadyOpened = false;
        }

        /// <summary>
        /// HideBuildingHiding uses the fog object, which exists only for building zones after
        /// SetUpZone.
        /// </summary>
        public void SetAsOpened()
        {
            HideBuildingHiding();
            alreadyOpened = true;
        }

        public void SetActive(bool active)
        {
            this.active = active;
        }

        #region Zombies

        public void AddZombie(BoardZombie zombie)
        {
            zoneZombies.Add(zombie);
        }

        /// <summary>
        /// Also frees the zombie's spot in the position manager. AddZombie does not claim a spot
        /// itself.
        /// </summary>
        public void RemoveZombie(BoardZombie zombie)
        {
            zoneZombies.Remove(zombie);
            zonePosManager.ReleaseSpot(zombie);
        }

        public List<BoardZombie> GetZoneZombies()
        {
            return zoneZombies;
        }

        #endregion

        #region Characters

        /// <summary>
        /// OnCharacterEntered fires after the character is in the list, so handlers already see it
        /// in GetZoneCharacters.
        /// </summary>
        public void AddCharacter(BoardCharacter character)
        {
            zoneCharacters.Add(character);
            if (null != OnCharacterEntered)
            {
                OnCharacterEntered(character);
            }
        }

        /// <summary>
        /// Frees the character's spot as RemoveZombie does. No event is raised on leaving.
        /// </summary>
        public void RemoveCharacter(BoardCharacter character)
        {
            zoneCharacters.Remove(character);
            zonePosManager.ReleaseSpot(character);
        }

        public List<BoardCharacter> GetZoneCharacters()
        {
            return zoneCharacters;
        }

        #endregion

        #region Objective

        public bool HaveObjective()
        {
            return objective != null;
        }

        /// <summary>
        /// Single slot: adding overwrites any previous objective.
        /// </summary>
        public void AddObjective(BoardObjectiveToken obj)
        {
            objective = obj;
        }

        public void RemoveObjective()
        {
            objective = null;
        }

        public BoardObjectiveToken GetObjective()
        {
            return objective;
        }

        #endregion

        #region Survivor

        public bool HaveSurvivor()
        {
            return survivor != null;
        }

        /// <summary>
        /// Single slot: adding overwrites any previous survivor token.
        /// </summary>
        public void AddSurvivor(BoardSurvivorToken survivor)
        {
            this.survivor = survivor;
        }

        public void RemoveSurvivor()
        {
            survivor = null;
        }

        public BoardSurvivorToken GetSurvivor()
        {
            return survivor;
        }

        #endregion

        #region Search

        /// <summary>
        /// A search is possible only while a search token is registered and no zombies are in the
        /// zone. Characters do not block it.
        /// </summary>
        public bool IsSearchPossible()
        {
            return null != search && zoneZombies.Count == 0;
        }

        /// <summary>
        /// Single slot: BoardSearchToken registers itself here at game start and clears it when
        /// searched.
        /// </summary>
        public void AddSearch(BoardSearchToken search)
        {
            this.search = search;
        }

        public void RemoveSearch()
        {
            search = null;
        }

        public BoardSearchToken GetSearch()
        {
            return search;
        }

        #endregion

        public bool IsActive()
        {
            return active;
        }

        public bool IsBuilding()
        {
            return zoneType == zone.building;
        }

        public bool WasOpened()
        {
            return alreadyOpened;
        }

        /// <summary>
        /// Marks the zone opened, hides the fog and raises OnZoneUncovered on every call, even when
        /// already opened.
        /// </summary>
        public void HideBuildingHiding()
        {
            alreadyOpened = true;
            hideImage.SetActive(false);
            if (null != OnZoneUncovered)
            {
                OnZoneUncovered();
            }
        }

        /// <summary>
        /// Holds the path finder's node for this zone. The zone only stores and returns it.
        /// </summary>
        public void AssignPathNode(SurvivorPathFinder.Node node)
        {
            pathNode = node;
        }

        public SurvivorPathFinder.Node GetPathNode()
        {
            return pathNode;
        }

        /// <summary>
        /// Editor gizmo drawn magenta for buildings and yellow otherwise, sized to the collider
        /// bounds.
        /// </summary>
        public void OnDrawGizmos()
        {
            Gizmos.color = zoneType == zone.building ? Color.magenta : Color.yellow;
            Gizmos.DrawWireCube(transform.position, myCollider.bounds.size);
        }

        /// <summary>
        /// A link to an adjacent zone. The flags gate walking and line of fire, the direction is
        /// matched by GetNeighborZoneInDirection, and the enter and exit points are only stored.
        /// </summary>
        public struct Neighbor
        {
            public BoardZone zone;

            public bool walkable;

            public bool shootable;

            public BoardConnectionToken.Direction direction;

            public Vector3 enterPoint;

            public Vector3 exitPoint;

            public Neighbor(BoardZone neighborToAdd, bool _walkable, bool _shootable,
                BoardConnectionToken.Direction connectDirection, Vector3 _enterPoint, Vector3 _exitPoint)
            {
                zone = neighborToAdd;
                walkable = _walkable;
                shootable = _shootable;
                direction = connectDirection;
                enterPoint = _enterPoint;
                exitPoint = _exitPoint;
            }
        }
    }
}
