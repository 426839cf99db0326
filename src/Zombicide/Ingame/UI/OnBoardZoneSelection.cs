/*
 * Draws the highlight for one board zone: a full overlay when it is the selected zone, a blinking
 * or static fill otherwise, four animated corner markers placed from the zone collider's bounds,
 * and strips toward neighbouring zones the current character can move to or attack. Init must run
 * first. It caches the collider and zone, adds six clones of the first connection sprite to the
 * pool, hides everything, and starts then rewinds the blink tweens so that later restarts have
 * tweens to replay. ShowSelection reads shared turn state from BoardGameController and
 * OnBoardUIManager, lays out connections, then applies colours and corners. HideSelection switches
 * every piece off and zeroes the corner scales.
 */
using System.Collections.Generic;
using DG.Tweening;
using Selrolor.Zombicide.Ingame.Map;
using UnityEngine;

namespace Selrolor.Zombicide.Ingame.UI
{
    public class OnBoardZoneSelection : MonoBehaviour
    {
        #region fields
        /// <summary>
        /// World-unit widths returned by ConnectionEnterScale: the building width when either zone
        /// is a building, the street width otherwise.
        /// </summary>
        private const float MASK_STREET_CONNECTION_WIDTH = 3.0f;
        private const float MASK_BUILDING_CONNECTION_WIDTH = 1.65f;
        /// <summary>
        /// Inset, in world units, of each corner marker from the collider bounds edges.
        /// </summary>
        private const float CORNER_OFFSET = 0.5f;
        /// <summary>
        /// World-space size each corner marker grows to; SetupCorners divides it by the marker's
        /// lossy scale to get a local scale.
        /// </summary>
        private const float CORNER_SCALE = 3.5f;
        private const float OVERLAY_ALPHA = 0.8f;
        /// <summary>
        /// Alpha of the fill in combat mode when this zone offers no possible combat, so such zones
        /// look dimmed.
        /// </summary>
        private const float COMBAT_MODE_NOT_ACTIVE_ALPHA = 0.2f;
        private const float BLINKING_ALPHA_MAX = 0.8f;
        private const float BLINKING_ALPHA_MIN = 0.2f;
        /// <summary>
        /// Number of extra connection clones made up front by Init; ShowConnections adds more when
        /// a zone has more neighbours than the pool holds.
        /// </summary>
        private const int INITIAL_CONNECTIONS_COUNT = 6;

        [SerializeField] private SpriteRenderer zoneOverlay;
        /// <summary>
        /// Ordered top-left, top-right, bottom-right, bottom-left, matching the positions and
        /// rotations built in SetupCorners.
        /// </summary>
        [SerializeField] private SpriteRenderer[] corners = new SpriteRenderer[4];
        /// <summary>
        /// Pool of connection strips: element 0 is the template that is cloned, and slot i is used
        /// for neighbour i, so the list must hold at least one entry before Init.
        /// </summary>
        [SerializeField] private List<SpriteRenderer> connections;
        [SerializeField] private SpriteRenderer blinkingPart;
        [SerializeField] private SpriteRenderer staticPart;
        [SerializeField] private Sprite cornerHardSprite;
        [SerializeField] private Sprite cornerSoftSprite;
        [SerializeField] private Transform cornersParent;
        [SerializeField] private Color moveModeColor;
        [SerializeField] private Color combatModeColor;

        /// <summary>
        /// One looping fade per corner, killed before each new setup so loops don't pile up on the
        /// same renderer.
        /// </summary>
        private readonly Tweener[] cornerTweens = new Tweener[4];
        private BoxCollider2D zoneCollider;
        private BoardZone zone;
        private bool isDisplayed;
        #endregion

        public SpriteRenderer ZoneOverlay => zoneOverlay;

        /// <summary>
        /// Expects connections to hold a template at index 0 and the zone to carry a BoxCollider2D,
        /// which SetupCorners reads on every show.
        /// </summary>
        public void Init(BoardZone zone)
        {
            zoneCollider = zone.GetComponent<BoxCollider2D>();
            this.zone = zone;

            for (int i = 0; i < INITIAL_CONNECTIONS_COUNT; i++)
            {
                SpriteRenderer connection = Instantiate(connections[0], transform);
                connections.Add(connection);
                connection.gameObject.SetActive(false);
            }

            HideSelection();

            // Creating the tweens and rewinding them at once leaves them paused at their start
            // alpha, ready for RestartBlinking.
            PlayBlinking();
            PauseBlinking();
        }

        public void ShowSelection(bool initial)
        {
            bool isSelected = OnBoardUIManager.Instance.CurrentlySelectedZone == zone;
            bool isCombatMode = BoardGameController.Instance.BoardPlayerTurn.TurnState == PlayerTurnState.CombatMode;
            bool isCombatPossible = isCombatMode && zone.zoneActionManager.actionsInfo.ActionPossible(ActionType.Combat);
            // The selected zone shows the overlay and static fill. Others blink in any non-combat
            // state, and in combat mode only where combat is possible; a combat-mode zone without
            // possible combat gets the static fill, dimmed by SetupColors.
            bool isBlinking = !isSelected && (!isCombatMode || isCombatPossible);

            zoneOverlay.enabled = isSelected;
            blinkingPart.enabled = isBlinking;
            staticPart.enabled = !isBlinking;
            // Runs before SetupColors because it may add new pool entries, which then get coloured
            // with the rest.
            ShowConnections();

            SetupColors(isCombatMode, isCombatPossible);
            SetupCorners(isSelected);

            // Only an initial show replays the blink from its start; later refreshes leave the
            // running tweens in phase.
            if (initial)
            {
                RestartBlinking();
            }

            isDisplayed = true;
        }

        public void HideSelection()
        {
            isDisplayed = false;
            zoneOverlay.enabled = false;
            blinkingPart.enabled = false;
            staticPart.enabled = false;
            cornersParent.gameObject.SetActive(false);

            // Zero scale makes the next SetupCorners grow the markers from nothing, since its
            // DOScale animates from the current scale.
            for (int index = 0; index < 4; index++)
            {
                corners[index].transform.localScale = Vector3.zero;
            }

            for (int index = 0; index < connections.Count; index++)
            {
                connections[index].gameObject.SetActive(false);
            }
        }

        private void SetupCorners(bool isSelected)
        {
            cornersParent.gameObject.SetActive(true);
            // Cancels the zone parent's scale so the markers aren't stretched; a parent scale of
            // (2, 4) gives (0.5, 0.25).
            cornersParent.localScale = new Vector3(1f / transform.parent.localScale.x, 1f / transform.parent.localScale.y, 1f);

            var bounds = zoneCollider.bounds;
            Vector2[] positions = new Vector2[4];
            // Example: bounds x 0..4 and y 0..3 give a top-left marker at (0.5, 2.5) and a
            // bottom-right one at (3.5, 0.5).
            positions[0] = new Vector2(bounds.min.x + CORNER_OFFSET, bounds.max.y - CORNER_OFFSET);
            positions[1] = new Vector2(bounds.max.x - CORNER_OFFSET, bounds.max.y - CORNER_OFFSET);
            positions[2] = new Vector2(bounds.max.x - CORNER_OFFSET, bounds.min.y + CORNER_OFFSET);
            positions[3] = new Vector2(bounds.min.x + CORNER_OFFSET, bounds.min.y + CORNER_OFFSET);

            Vector3[] rotations = new Vector3[4];
            // The 0° orientation is used for top-right; the others are turned 90° (top-left), 270°
            // (bottom-right) and 180° (bottom-left).
            rotations[0] = new Vector3(0, 0, 90);
            rotations[1] = new Vector3(0, 0, 0);
            rotations[2] = new Vector3(0, 0, 270);
            rotations[3] = new Vector3(0, 0, 180);

            for (int i = 0; i < 4; i++)
            {
                // Local scale is set to one briefly so lossyScale reflects only the parents; with
                // a lossy x of 0.5 the target local x is 3.5 / 0.5 = 7. The current scale is then
                // restored so the tween starts from it.
                Vector3 initialScale = corners[i].transform.localScale;
                corners[i].transform.localScale = Vector3.one;
                Vector3 targetCornerScale = new Vector3(CORNER_SCALE / corners[i].transform.lossyScale.x, CORNER_SCALE / corners[i].transform.lossyScale.y, 1f);
                corners[i].transform.localScale = initialScale;
                corners[i].transform.rotation = Quaternion.Euler(rotations[i]);
                corners[i].transform.position = positions[i];
                corners[i].sprite = isSelected ? cornerSoftSprite : cornerHardSprite;
                corners[i].transform.DOScale(targetCornerScale, 0.5f);

                // Kill(false) stops the old fade where it is, without jumping it to its end value.
                if (cornerTweens[i] != null)
                {
                    cornerTweens[i].Kill(false);
                }

                // A selected zone's corners restart at alpha 0 and fade to 1 and back forever.
                // Unselected corners get no fade and keep the OVERLAY_ALPHA colour set by
                // SetupColors.
                if (isSelected)
                {
                    corners[i].color = new Color(corners[i].color.r, corners[i].color.g, corners[i].color.b, 0f);
                    cornerTweens[i] = corners[i].DOFade(1f, 0.5f).SetLoops(-1, LoopType.Yoyo).SetUpdate(false).SetEase(Ease.OutSine);
                }
            }
        }

        private void SetupColors(bool isCombatMode, bool combatActive)
        {
            Color shownColor = isCombatMode ? combatModeColor : moveModeColor;
            // Example: in combat mode without possible combat, the fill uses the combat colour at
            // alpha 0.2; in all other cases it uses the chosen colour with its own alpha.
            Color blinkingColor = isCombatMode && !combatActive ? new Color(shownColor.r, shownColor.g, shownColor.b, COMBAT_MODE_NOT_ACTIVE_ALPHA) : shownColor;

            blinkingPart.color = blinkingColor;
            staticPart.color = blinkingColor;

            foreach (SpriteRenderer connection in connections)
            {
                connection.color = shownColor;
            }

            foreach (SpriteRenderer corner in corners)
            {
                corner.color = new Color(shownColor.r, shownColor.g, shownColor.b, OVERLAY_ALPHA);
            }

            zoneOverlay.color = new Color(shownColor.r, shownColor.g, shownColor.b, OVERLAY_ALPHA);
        }

        /// <summary>
        /// Hides every strip, then walks the neighbours in order and shows slot i only when
        /// neighbour i passes the checks below. Each shown strip is sized and placed to span the
        /// gap between this zone's overlay and the neighbour's.
        /// </summary>
        private void ShowConnections()
        {
            for (int i = 0; i < connections.Count; i++)
            {
                connections[i].gameObject.SetActive(false);
            }

            var neighbors = zone.GetNeighbors();
            for (int i = 0; i < neighbors.Count; i++)
            {
                // The pool grows before any check so that connections[i] exists once the layout
                // code reaches it.
                if (connections.Count <= i)
                {
                    var connection = Instantiate(connections[0], transform);
                    connections.Add(connection);
                    connection.gameObject.SetActive(false);
                }

                BoardCharacter boardCharacter = BoardGameController.Instance.BoardPlayerTurn.CurrentCharacter;
                if (null == boardCharacter)
                {
                    // With no current character the loop ends, and every strip stays hidden.
                    return;
                }

                if (!neighbors[i].walkable)
                {
                    continue;
                }

                // Zones other than the character's own are shown only when they hold some action.
                if (boardCharacter.GetZone() != neighbors[i].zone)
                {
                    if (!neighbors[i].zone.zoneActionManager.actionsInfo.IsActionInThisZone())
                    {
                        continue;
                    }
                }

                if (BoardGameController.Instance.BoardPlayerTurn.TurnState == PlayerTurnState.MoveMode)
                {
                    // In move mode, a neighbour whose only action is combat isn't offered as a
                    // move target.
                    if (neighbors[i].zone.zoneActionManager.actionsInfo.GetALlActionInfos().Count == 1)
                    {
                        if (neighbors[i].zone.zoneActionManager.actionsInfo.ActionPossible(ActionType.Combat))
                        {
                            continue;
                        }
                    }
                }

                if (BoardGameController.Instance.BoardPlayerTurn.TurnState == PlayerTurnState.CombatMode)
                {
                    var weapon = BoardGameController.Instance.BoardPlayerTurn.CurrentWeapon;
                    // The left-hand weapon counts as the first weapon; any other current weapon
                    // uses the second-weapon range flag.
                    bool isFirstWeapon = boardCharacter != null && boardCharacter.Hands.LeftHandWeapon as IBoardWeapon == weapon;

                    bool inRange =
                        isFirstWeapon
                        ? neighbors[i].zone.zoneActionManager.actionsInfo.FirstWeaponInRange
                        : neighbors[i].zone.zoneActionManager.actionsInfo.SecondWeaponInRange;

                    bool actionPossible = inRange && neighbors[i].zone.zoneActionManager.actionsInfo.ActionPossible(ActionType.Combat);

                    // Because actionPossible already needs inRange, a neighbour is skipped here
                    // only when the weapon's range flag is false for it.
                    if (!actionPossible && !inRange)
                    {
                        continue;
                    }
                }

                SpriteRenderer connectionSprite = connections[i];
                connectionSprite.gameObject.SetActive(true);
                float scaleX = 0;
                float scaleY = 0;
                var position = Vector3.zero;

                // Both rectangles come from each zone's own overlay sprite, reached through its
                // zoneActionManager.
                var bounds = zone.zoneActionManager.zoneButton.BoardZoneSelection.ZoneOverlay.bounds;
                var boundsNeighbourn = neighbors[i].zone.zoneActionManager.zoneButton.BoardZoneSelection.ZoneOverlay.bounds;
                switch (neighbors[i].direction)
                {
                    case BoardConnectionToken.Direction.Up:
                        // Example for Up: this top edge at y = 5 and the neighbour's bottom at y =
                        // 6 give a strip centred at y = 5.5 and 1 unit long. Its width comes from
                        // ConnectionEnterScale and its x from ConnectionEnterPosition.
                        position.y = bounds.max.y + Mathf.Abs((bounds.max.y - boundsNeighbourn.min.y) / 2);
                        position.x = ConnectionEnterPosition(neighbors[i]).x;
                        scaleX = ConnectionEnterScale(neighbors[i]);
                        scaleY = Mathf.Abs(bounds.max.y - boundsNeighbourn.min.y);
                        break;
                    case BoardConnectionToken.Direction.Down:
                        position.y = bounds.min.y - Mathf.Abs((bounds.min.y - boundsNeighbourn.max.y) / 2);
                        position.x = ConnectionEnterPosition(neighbors[i]).x;
                        scaleX = ConnectionEnterScale(neighbors[i]);
                        scaleY = Mathf.Abs(bounds.min.y - boundsNeighbourn.max.y);
                        break;
                    case BoardConnectionToken.Direction.Right:
                        position.x = bounds.max.x + Mathf.Abs((bounds.max.x - boundsNeighbourn.min.x) / 2);
                        position.y = ConnectionEnterPosition(neighbors[i]).y;
                        scaleX = Mathf.Abs(bounds.max.x - boundsNeighbourn.min.x);
                        scaleY = ConnectionEnterScale(neighbors[i]);
                        break;
                    case BoardConnectionToken.Direction.Left:
                        position.x = bounds.min.x - Mathf.Abs((bounds.min.x - boundsNeighbourn.max.x) / 2);
                        position.y = ConnectionEnterPosition(neighbors[i]).y;
                        scaleX = Mathf.Abs(bounds.min.x - boundsNeighbourn.max.x);
                        scaleY = ConnectionEnterScale(neighbors[i]);
                        break;
                    default:
                        break;
                }

                connectionSprite.transform.position = position;
                // Local scale is reset to one first so lossyScale reflects only the parents;
                // dividing then gives a world scale of scaleX by scaleY.
                connectionSprite.transform.localScale = Vector3.one;
                connectionSprite.transform.localScale = new Vector3
                (
                    scaleX / connectionSprite.transform.lossyScale.x,
                    scaleY / connectionSprite.transform.lossyScale.y,
                    1f
                );
            }
        }

        /// <summary>
        /// Replays the blink tweens on the fill and every connection from their start so they pulse
        /// together.
        /// </summary>
        private void RestartBlinking()
        {
            blinkingPart.DORestart();

            foreach (SpriteRenderer connection in connections)
            {
                connection.DORestart();
            }
        }

        private void PlayBlinking()
        {
            // The fill fades between 0.2 and 0.8 alpha, one second each way, looping forever.
            blinkingPart.color = new Color(staticPart.color.r, staticPart.color.g, staticPart.color.b, BLINKING_ALPHA_MIN);
            blinkingPart.DOFade(BLINKING_ALPHA_MAX, 1f).SetLoops(-1, LoopType.Yoyo);

            foreach (SpriteRenderer connection in connections)
            {
                // Connections pulse between 0.1 (0.8 / 8) and 0.4 (0.8 / 2) alpha.
                connection.color = new Color(connection.color.r, connection.color.g, connection.color.b, OVERLAY_ALPHA/8f);
                connection.DOFade(OVERLAY_ALPHA/2f, 1f).SetLoops(-1, LoopType.Yoyo);
            }

        }

        private void PauseBlinking()
        {
            // DORewind puts each tween back at its start value and pauses it until DORestart is
            // called.
            blinkingPart.DORewind();

            foreach (SpriteRenderer connection in connections)
            {
                connection.DORewind();
            }
        }

        /// <summary>
        /// When either side is a building, the strip centres on the midpoint of the neighbour's
        /// enter and exit points, so enter (2, 4) and exit (4, 4) give (3, 4). Street-to-street
        /// strips use this zone's position.
        /// </summary>
        private Vector2 ConnectionEnterPosition(BoardZone.Neighbor neighbor)
        {
            return (zone.IsBuilding() || neighbor.zone.IsBuilding())
                ? new Vector2((neighbor.enterPoint.x + neighbor.exitPoint.x) / 2f, (neighbor.enterPoint.y + neighbor.exitPoint.y) / 2f)
                : (Vector2)zone.Positon;
        }

        private float ConnectionEnterScale(BoardZone.Neighbor neighbor)
        {
            return (zone.IsBuilding() || neighbor.zone.IsBuilding())
                ? MASK_BUILDING_CONNECTION_WIDTH
                : MASK_STREET_CONNECTION_WIDTH;
        }
    }
}
