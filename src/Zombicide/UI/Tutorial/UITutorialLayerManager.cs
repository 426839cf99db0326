/*
 * Single entry point for the tutorial layer's overlay, highlight, pointer, message and dialogue.
 * Every part is optional and null-checked, so a missing reference simply skips that part. Awake
 * routes overlay button clicks to OnLayerClicked and the dialogue manager's hide event to
 * OnDialogHided, and OnDestroy unhooks both. Disable turns the parts off in a fixed order and
 * hides the dialogue unless asked not to.
 */
using Selrolor.Zombicide.Backend;
using Selrolor.Zombicide.Backend.Dialogues;
using Selrolor.Zombicide.Dialogues;
using Selrolor.Zombicide.Tools;
using System;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace Selrolor.Zombicide.UI.Tutorial
{
    public class UITutorialLayerManager : MonoBehaviour
    {
        /// <summary>
        /// Zenject may inject this or leave the serialized value; null is allowed throughout.
        /// </summary>
        [SerializeField, InjectOptional]
        private DialoguesManager _dialoguesManager;

        [SerializeField]
        private UITutorialLayerOverlay _overlay;

        [SerializeField]
        private UITutorialLayerHiglightElement _hilgihElement;

        [SerializeField]
        private UITutorialLayerPointer _pointer;

        [SerializeField]
        private UITutorialLayerMessage _message;

        private Button _overlayButton;

        public event Action OnLayerClicked;
        public event Action OnDialogHided;

        public void EnableOverlay(bool transparent = false)
        {
            if (_overlay != null)
            {
                _overlay.Enable(transparent);
            }
        }

        public void EnableHiglightElement(Transform target)
        {
            if (null == _hilgihElement || null == target)
            {
                return;
            }

            _hilgihElement.Enable(target);
        }

        public void EnablePointer(UITutorialStep step, Transform target)
        {
            if (_pointer != null)
            {
                _pointer.Enable(step, target);
            }
        }

        public void EnableMessage(UITutorialStep tutorialStep)
        {
            if (_message != null)
            {
                _message.Enable(tutorialStep);
            }
        }

        public void EnableDialog(UITutorialStep tutorialStep)
        {
            if (_dialoguesManager != null)
            {
                // An unknown dialogID yields null instead of throwing.
                var dialog = Singleton<BackendManager>.Instance.Data.Dialogues.GetValueSafely(tutorialStep.dialogID, default(IBackendDialog));

                if (dialog != null)
                {
                    _dialoguesManager.Show(dialog);
                }
                else
                {
                    // With no dialogue to show, OnDialogHided is raised at once, so listeners
                    // waiting for a close still continue.
                    DialogHided();
                }
            }
        }

        public void DisableOverlay()
        {
            if (_overlay != null)
            {
                _overlay.Disable();
            }
        }

        public void DisableHiglightElement()
        {
            if (_hilgihElement != null)
            {
                _hilgihElement.Disable();
            }
        }

        public void DisablePointer()
        {
            if (_pointer != null)
            {
                _pointer.Disable();
            }
        }

        public void DisableMessage()
        {
            if (_message != null)
            {
                _message.Disable();
            }
        }

        public void DisableDialog()
        {
            // Hide is called only while a dialogue is showing.
            if (_dialoguesManager != null && _dialoguesManager.Dialog != null)
            {
                _dialoguesManager.Hide();
            }
        }

        public void Disable(bool disableDialogue = true)
        {
            DisableOverlay();
            DisableHiglightElement();
            DisablePointer();
            DisableMessage();

            if (disableDialogue)
                DisableDialog();
        }

        private void Awake()
        {
            _overlayButton = _overlay != null ? _overlay.GetComponent<Button>() : null;

            if (_overlayButton != null)
            {
                _overlayButton.onClick.AddListener(LayerClicked);
            }

            if (_dialoguesManager != null)
            {
                _dialoguesManager.OnHide.AddListener(DialogHided);
            }
        }

        private void OnDestroy()
        {
            if (_overlayButton != null)
            {
                // This clears every listener on the overlay button, not only the one added in
                // Awake.
                _overlayButton.onClick.RemoveAllListeners();
            }

            if (_dialoguesManager != null)
            {
                _dialoguesManager.OnHide.RemoveListener(DialogHided);
            }
        }

        private void LayerClicked()
        {
            if (OnLayerClicked != null)
            {
                OnLayerClicked();
            }
        }

        private void DialogHided()
        {
            if (OnDialogHided != null)
            {
                OnDialogHided();
            }
        }
    }
}
