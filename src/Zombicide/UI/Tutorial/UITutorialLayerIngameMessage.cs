/*
 * Places the tutorial NPC icon and speech bubble next to the current character's icon in game and
 * keeps them there. With no BoardGameController instance, SetUpMessage falls back to the
 * holder-based layout of the owning UITutorialLayerMessage. Otherwise it finds the character icon
 * whose Character matches the turn's current character, moves the NPC icon and bubble onto it, and
 * runs FollowTarget on the owner, because this plain class cannot start coroutines itself. If the
 * icons, turn, character or matching icon is missing, it returns without showing anything.
 */
using Selrolor.Zombicide.Ingame;
using Selrolor.Zombicide.Ingame.UI;
using System.Collections;
using UnityEngine;

namespace Selrolor.Zombicide.UI.Tutorial
{
    public class UITutorialLayerIngameMessage
    {
        private const float SPEACH_BUBBLCE_X_OFFSET = 1.0f;
        private const float SPEACH_BUBBLCE_Y_OFFSET = 0.0f;

        /// <summary>
        /// Reused buffer; since Vector3 is a struct, SpeachBubblePosition hands back a copy of it.
        /// </summary>
        private Vector3 speachBubblePosition = Vector3.zero;
        private readonly UITutorialLayerMessage layerMessage;
        private Coroutine followCoroutine;

        public UITutorialLayerIngameMessage(UITutorialLayerMessage layerMessage)
        {
            this.layerMessage = layerMessage;
        }

        public void SetUpMessage(UITutorialStep step, UITutorialLayerMessage.TutorialMessageHolders messageHolders)
        {
            var gameController = BoardGameController.Instance;

            if (null == gameController)
            {
                layerMessage.SetupNpcIcon(messageHolders);
                layerMessage.SetupMessageBubble(step, messageHolders);
                return;
            }

            var characterIcons = UIManager.Instance != null ? UIManager.Instance.CharacterUI.CharacterDisplayer.CharacterIcons : null;

            if (characterIcons == null)
            {
                return;
            }

            var boardTurn = gameController.BoardPlayerTurn;

            if (boardTurn == null)
            {
                return;
            }

            // Falls back to the first board character when the turn has no current character.
            var currentCharacter = boardTurn.CurrentCharacter ?? gameController.BoardCharacters[0];

            if (null == currentCharacter)
            {
                return;
            }

            Transform target = null;

            foreach (var item in characterIcons)
            {
                if (item.Character != currentCharacter)
                {
                    continue;
                }

                target = item.transform;
                break;
            }

            if (null == target)
            {
                return;
            }

            if (step.npcPrefab != null)
            {
                layerMessage.NpcIcon.transform.SetParent(layerMessage.transform);
                layerMessage.NpcIcon.transform.position = target.position;
                // First sibling, so the icon renders behind the bubble and the other children of
                // the layer.
                layerMessage.NpcIcon.transform.SetAsFirstSibling();
                layerMessage.EnableNpcIcon();
            }

            layerMessage.SpeachBubble.transform.SetParent(layerMessage.transform);
            layerMessage.SpeachBubble.transform.position = SpeachBubblePosition(target.position);
            layerMessage.EnableSpeeachBuble(step);

            followCoroutine = layerMessage.StartCoroutine(FollowTarget(target));
        }

        public void DisableMessage()
        {
            if (followCoroutine != null)
            {
                layerMessage.StopCoroutine(followCoroutine);
            }
        }

        private Vector3 SpeachBubblePosition(Vector3 targetPositoin)
        {
            // Only x is shifted: a target at (3, 2, 0) puts the bubble at (4, 2, 0).
            speachBubblePosition.x = targetPositoin.x + SPEACH_BUBBLCE_X_OFFSET;
            speachBubblePosition.y = targetPositoin.y;
            speachBubblePosition.z = targetPositoin.z;

            return speachBubblePosition;
        }

        private IEnumerator FollowTarget(Transform target)
        {
            // Starting from zero makes the first frame snap both elements unless the target sits
            // at the origin.
            var lastPosition = Vector3.zero;

            while (true)
            {
                // Moves the icon and bubble only on frames where the target has moved.
                if (target.transform.position != lastPosition)
                {
                    lastPosition = target.transform.position;

                    if (layerMessage.NpcIcon != null)
                    {
                        layerMessage.NpcIcon.transform.position = target.transform.position;
                    }

                    if (layerMessage.SpeachBubble != null)
                    {
                        layerMessage.SpeachBubble.transform.position = SpeachBubblePosition(target.transform.position);
                    }
                }

                yield return null;
            }
        }
    }
}
