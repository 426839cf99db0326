/*
 * Shows a tutorial step's text in a speech bubble, optionally with an NPC icon. The elements are
 * parented to the holder matching the step's messagePosition, or, for ingame_overlap, placed
 * beside the current character by UITutorialLayerIngameMessage. Awake creates one hidden,
 * zero-scaled bubble that every step reuses. The NPC icon is created from the step's prefab on
 * demand and destroyed on Disable.
 */
using Selrolor.Zombicide.Localization;
using System;
using System.Linq;
using UnityEngine;

namespace Selrolor.Zombicide.UI.Tutorial
{
    public class UITutorialLayerMessage : MonoBehaviour
    {
        [SerializeField]
        private UITutorialSpeachBubble _speachBubblePrefab;

        [SerializeField]
        private TutorialMessageHolders[] _messageElementsHolders;

        private UITutorialLayerIngameMessage _ingameMessage;

        public UITutorialNPC NpcIcon { get; private set; }
        public UITutorialSpeachBubble SpeachBubble { get; private set; }

        private void Awake()
        {
            _ingameMessage = new UITutorialLayerIngameMessage(this);
            SpeachBubble = Instantiate(_speachBubblePrefab, transform);
            SpeachBubble.transform.localPosition = Vector3.zero;
            SpeachBubble.transform.localScale = Vector3.zero;
            SpeachBubble.gameObject.SetActive(false);
        }

        public void Enable(UITutorialStep step)
        {
            // With no matching holder, FirstOrDefault yields a default struct with null holders,
            // and the setup methods then fall back to this transform.
            var holders = _messageElementsHolders.FirstOrDefault(x => x.Positon == step.messagePosition);

            // An existing icon is kept, so a later step's different prefab is ignored until
            // Disable destroys it.
            if (step.npcPrefab != null && null == NpcIcon)
            {
                NpcIcon = Instantiate(step.npcPrefab);
            }

            if (step.messagePosition == TutorialMessagePosition.ingame_overlap)
            {
                _ingameMessage.SetUpMessage(step, holders);
            }
            else
            {
                SetupNpcIcon(holders);
                SetupMessageBubble(step, holders);
            }
        }

        public void EnableNpcIcon()
        {
            if (null == NpcIcon)
            {
                return;
            }

            NpcIcon.transform.localScale = Vector3.one;
        }

        public void EnableSpeeachBuble(UITutorialStep step)
        {
            if (null == SpeachBubble)
            {
                return;
            }

            // Scale is reset to zero each time the bubble is shown, as in Awake.
            SpeachBubble.transform.localScale = Vector3.zero;
            SpeachBubble.gameObject.SetActive(true);
            SpeachBubble.UIText.text = LocalizationManager.Localize(step.messageLocalizationId, step.message);
        }

        public void SetupNpcIcon(TutorialMessageHolders messageHodlders)
        {
            if (null == NpcIcon)
            {
                return;
            }

            NpcIcon.transform.SetParent(messageHodlders.NpcHolder != null ? messageHodlders.NpcHolder : transform);
            NpcIcon.transform.localPosition = Vector3.zero;
            EnableNpcIcon();
        }

        public void SetupMessageBubble(UITutorialStep step, TutorialMessageHolders messageHodlders)
        {
            if (null == SpeachBubble)
            {
                return;
            }

            SpeachBubble.transform.SetParent(messageHodlders.BubbleHolder != null ? messageHodlders.BubbleHolder : transform);
            SpeachBubble.transform.localPosition = Vector3.zero;
            EnableSpeeachBuble(step);
        }

        public void Disable()
        {
            _ingameMessage.DisableMessage();

            if (SpeachBubble != null)
            {
                SpeachBubble.gameObject.SetActive(false);
            }

            if (NpcIcon != null)
            {
                // Clearing the reference lets the next Enable create a fresh icon.
                Destroy(NpcIcon.gameObject);
                NpcIcon = null;
            }
        }

        [Serializable]
        public struct TutorialMessageHolders
        {
            [SerializeField]
            public TutorialMessagePosition _positon;

            [SerializeField]
            private Transform _npcHolder;
            [SerializeField]
            private Transform _bubbleHolder;

            public TutorialMessagePosition Positon { get { return _positon; } }
            public Transform NpcHolder { get { return _npcHolder; } }
            public Transform BubbleHolder { get { return _bubbleHolder; } }
        }
    }
}
