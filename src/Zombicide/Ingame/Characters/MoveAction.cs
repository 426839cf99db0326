/*
 * Moves the acting survivor from its zone to the zone picked on the board, along the path node
 * kept by that zone. PerformeAction starts two coroutines that run side by side. One discards one
 * Move action point per unit of path cost, 0.2 seconds apart. The other walks the character zone
 * by zone, steering through the connection points between zones whenever a building is involved.
 * Each zone step raises OnSingleMovePerformed. At the end the character is moved between the
 * zones' lists, noise is made at the destination, the action finishes with zero experience and the
 * move sound fades out.
 */
using Selrolor.Zombicide.Ingame.Map;
using Selrolor.Zombicide.Ingame.UI;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Selrolor.Zombicide.Ingame.Characters
{
    public class MoveAction : IBoardGameAction
    {
        /// <summary>
        /// Distance per second passed to Vector3.MoveTowards.
        /// </summary>
        private const float MovementSpeed = 10.0f;

        private const string SOUND_MOVE_ID = "character_move";

        private readonly PlayerTurnActions _actionManager;
        private BoardCharacterAnimsController _animationController;
        private Transform _characterRender;
        private BoardZone _playerZone;
        private BoardZone _destinationZone;

        public MoveAction(PlayerTurnActions actionManager)
        {
            _actionManager = actionManager;
        }

        public void PerformeAction(OnBoardAction onBoardAction)
        {
            _animationController = _actionManager.AnimationController;
            _characterRender = _actionManager.CharacterRender;
            _playerZone = _actionManager.Character.GetZone();
            _destinationZone = onBoardAction.AssignedElement as BoardZone;

            _actionManager.CorutinesHandler.StartCoroutine(DisplayMInusActions());
            CameraMover.Instance.MoveBehavior(_playerZone, _destinationZone);
            _actionManager.CorutinesHandler.StartCoroutine(MoveCharacter(_destinationZone.GetPathNode()));
        }

        private IEnumerator DisplayMInusActions()
        {
            // Example: a path cost of 2 gives two discards, 0.2 seconds apart.
            int length = _destinationZone.GetPathNode().cost;
            for (int i = 0; i < length; i++)
            {
                _actionManager.DisplayActionDiscard(_destinationZone.transform, ActionType.Move);
                _actionManager.DiscardAction(ActionType.Move);

                yield return new WaitForSeconds(0.2f);
            }
        }

        private IEnumerator MoveCharacter(SurvivorPathFinder.Node node)
        {
            _animationController.PlayWalkAnimation();
            // The first entry of prev is dropped and the destination appended. Example: prev
            // [P,B,C] with destination D gives [B,C,D], walked as start→B, B→C, C→D.
            var zonesToWalk = new List<BoardZone>(node.prev);
            zonesToWalk.Remove(zonesToWalk[0]);
            zonesToWalk.Add(_destinationZone);

            var sound = DarkTonic.MasterAudio.MasterAudio.PlaySound(SOUND_MOVE_ID);

            for (int i = 0; i < zonesToWalk.Count; i++)
            {
                // The following zone is passed so that a building leg can end at the exit toward
                // it instead of at the zone's centre.
                Vector3[] path = GetPointsBetween(i == 0 ? _playerZone : zonesToWalk[i - 1], zonesToWalk[i], (zonesToWalk[i] != _destinationZone) ? zonesToWalk[i+1] : null);
                for (int j = 0; j < path.Length; j++)
                {
                    var direction = path[j] - _actionManager.CharacterRender.position;
                    // Angle of the direction in the XY plane, plus 90 degrees; a target straight
                    // to the right gives 90.
                    float angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg + 90.0f;
                    _characterRender.rotation = Quaternion.AngleAxis(angle, Vector3.forward);

                    // Stops once within 0.1 units (a squared distance of 0.01) of the waypoint.
                    while (Vector3.SqrMagnitude(_characterRender.position - path[j]) > 0.01f)
                    {
                        _actionManager.Character.transform.position = Vector3.MoveTowards(_characterRender.position, path[j],
                                        MovementSpeed * Time.deltaTime);
                        yield return null;
                    }
                }

                _actionManager.ActionsEvents.OnSingleMovePerformed.Invoke(_actionManager.Character, (i == 0 ? _playerZone : zonesToWalk[i-1]), zonesToWalk[i]);
            }

            // Zone lists change only after the whole walk, so each step's event sees the old zone
            // membership.
            _playerZone.RemoveCharacter(_actionManager.Character);
            _destinationZone.AddCharacter(_actionManager.Character);
            _animationController.PlayIdleAnimation();
            _actionManager.MakeNoiseInZone(_destinationZone);
            _actionManager.ActionFinished(0);

            // Fading runs only when PlaySound returned a sound; it stops the sound after a 0.5
            // second fade.
            if (sound != null)
            {
                sound.ActingVariation.FadeOutNow(0.5f);
                yield return new WaitForSeconds(0.5f);
                sound.ActingVariation.Stop();
            }
        }

        /// <summary>
        /// Returns the waypoints for one leg. If either zone is a building, it returns three
        /// points: the connection points between the two zones, then the entry toward the next
        /// zone. On the last leg the third point is a free spot in the destination instead.
        /// Otherwise it returns one point: a free spot in the destination, or an intermediate
        /// zone's position.
        /// </summary>
        Vector3[] GetPointsBetween(BoardZone starZone, BoardZone secondZone, BoardZone nextZone = null)
        {
            if (starZone.IsBuilding() || secondZone.IsBuilding())
            {
                Vector3[] edges = new Vector3[3];
                Vector3 first;
                Vector3 second;
                GeneralHelpers.GetConnectionBetweenZones(starZone, secondZone, out first, out second);
                edges[0] = first;
                edges[1] = second;

                if (nextZone != null)
                {
                    GeneralHelpers.GetConnectionBetweenZones(secondZone, nextZone, out first, out second);
                    edges[2] = first;
                }
                else
                {
                    bool collision = false;
                    // The collision flag returned by FindRandomPlaceInZone is not used.
                    edges[2] = (secondZone == _destinationZone) ? (Vector3)GeneralHelpers.FindRandomPlaceInZone(_destinationZone, _actionManager.Character, out collision) : secondZone.GetPosition();
                }

                return edges;
            }
            else
            {
               Vector3[] edges = new Vector3[1];
                bool collision = false;
                edges[0] = (secondZone == _destinationZone) ? (Vector3)GeneralHelpers.FindRandomPlaceInZone(_destinationZone, _actionManager.Character, out collision) : secondZone.GetPosition();
                return edges;
            }
        }        
    }
}
