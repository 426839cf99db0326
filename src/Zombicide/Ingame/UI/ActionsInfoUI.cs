/*
 * Shows the selected character's action points using a fixed pool of twelve ActionBubble instances
 * created in Awake. Refresh packs the unused points first and then one empty slot per used point,
 * and hides the spare bubbles. It also remembers the character and each point's lock state, so the
 * next refresh of the same character can flag points that have just been unlocked. DiscardAction
 * takes the last active, unlocked bubble holding a given action type. It starts the MinusAction
 * effect toward that bubble and marks the bubble None at once, so a following discard picks a
 * different one.
 */
using System.Collections.Generic;
using System.Linq;
using Selrolor.Zombicide.Backend.Types;
using UnityEngine;

namespace Selrolor.Zombicide.Ingame.UI
{
    public class ActionsInfoUI : MonoBehaviour
    {
        [SerializeField]
        private MinusAction minusAction;
        [SerializeField]
        private Transform _actionPointsHolder;
        [SerializeField]
        private Transform _noOneSelectedPart;
        [SerializeField]
        private ActionBubble _actionPointBubblePrefab;

        private List<ActionBubble> _actionBubles = new List<ActionBubble>();
        private BoardCharacter lastCharacter;
        private List<bool> lastActionsLockState; 

        public void Awake()
        {
            // Refresh indexes bubbles by action-point position, so a character may have at most
            // twelve action points.
            for (int i = 0; i < 12; i++)
            {
                ActionBubble actionPoint = Instantiate(_actionPointBubblePrefab, _actionPointsHolder, false);
                _actionBubles.Add(actionPoint);
            }
        }

        public void Refresh(BoardCharacter character)
        {
            // No selection hides every bubble and forgets the stored state, so the next character
            // starts without unlock flags.
            if (character == null)
            {
                for (int i = 0; i < _actionBubles.Count; i++)
                {
                    _actionBubles[i].gameObject.SetActive(false);
                }
                _noOneSelectedPart.gameObject.SetActive(true);
                lastCharacter = null;
                lastActionsLockState = null;
                return;
            }
            _noOneSelectedPart.gameObject.SetActive(false);
            // bubbleIndex is the next slot to fill; it is separate from i because used points are
            // skipped in the first pass.
            int bubbleIndex = 0;
            var allActionPoints = character.ActionPointsInfo.CharacterActionPoints;

            for (int i = 0; i < allActionPoints.Length; i++)
            {
                if (i >= allActionPoints.Length)
                {
                    break;
                }
                // Bubble positions 0 to Length-1 are all activated, and the two passes together
                // fill exactly Length slots.
                _actionBubles[i].gameObject.SetActive(true);
                if (!allActionPoints[i].WasUsed && _actionBubles.Count > i)
                {
                    // True only for the same character whose point i was locked at the last
                    // refresh and is unlocked now, e.g. old [F, T, T] and new [F, F, T] flag point
                    // 1 only.
                    bool lastIsNewlyUnlocked = lastCharacter == character && lastActionsLockState[i] && !allActionPoints[i].IsLocked;
                    _actionBubles[bubbleIndex].SetAsAction(allActionPoints[i], lastIsNewlyUnlocked);
                    bubbleIndex++;
                }
            }

            // Second pass places one empty slot per used point after the unused ones, e.g. four
            // points with point 1 used give points 0, 2, 3 in bubbles 0 to 2 and an empty bubble
            // 3.
            for (int i = 0; i < allActionPoints.Length; i++)
            {
                if (i >= allActionPoints.Length)
                {
                    break;
                }

                if (allActionPoints[i].WasUsed && _actionBubles.Count > i)
                {
                    _actionBubles[bubbleIndex].SetAsEmpty(false);
                    bubbleIndex++;
                }
            }

            // Bubbles past the character's point count stay hidden.
            for (int j = allActionPoints.Length; j < _actionBubles.Count; j++)
            {
                if (_actionBubles.Count > j)
                {                    
                    _actionBubles[j].gameObject.SetActive(false);
                    
                }
            }
            lastCharacter = character;
            // Snapshot indexed like the action points, which the next Refresh compares against.
            lastActionsLockState = character.ActionPoints.CharacterActionPoints.Select((x) => x.IsLocked).ToList();
        }
        public void DiscardAction(Transform startTransform, ActionType type)
        {
            ActionBubble actionToDiscard = null;
            // Searches from the end, so the rightmost matching bubble is chosen; locked or hidden
            // bubbles are skipped.
            for (int i = _actionBubles.Count - 1; i >= 0; i--)
            {
                if (_actionBubles[i].AssaignedAction == type && !_actionBubles[i].IsLocked && _actionBubles[i].gameObject.activeSelf)
                {
                    actionToDiscard = _actionBubles[i];
                    minusAction.DisplayMinusAction(startTransform, actionToDiscard, type);
                    // Cleared immediately rather than when the effect ends, so repeated discards
                    // of the same type hit separate bubbles; the loop stops at the first match.
                    actionToDiscard.AssaignedAction = ActionType.None;

                    break;
                }
            }
        }
    }
}
