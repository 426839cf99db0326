using System.Collections;
using Selrolor.Zombicide.Backend;
using Selrolor.Zombicide.Backend.Tutorials;
using Selrolor.Zombicide.Tools;
using UnityEngine;

namespace Selrolor.Zombicide.UI.Tutorial
{
    /// <summary> Use this script to trigger tutorial step when defined step is started. </summary>
    public sealed class UITutorialCustomTriggerStepStarted : UITutorialCustomTrigger
    {
        /// <summary> Indicates that it is a step we wait that is started in given session. </summary>
        [SerializeField]
        private bool inSession = default;

        /// <summary> Id of step we wait that is started. </summary>
        [SerializeField]
        private string stepId = default;

        /// <summary>
        /// Only events for the currently displayed step with a matching id count.
        /// </summary>
        private void OnTutorialTriggerFired(TutorialManager manager, TutorialTrigger trigger)
        {
            if (manager == null || manager.CurrentlyDisplayedStep == null)
                return;

            if (string.Equals(manager.CurrentlyDisplayedStep.Id, this.stepId) == false)
                return;

            // Already triggered.
            if (IsTriggered)
            {
                return;
            }

            // Once true the state is kept, because of the early return above. Before that, any
            // event other than step_enabled keeps it false.
            IsTriggered = trigger == TutorialTrigger.step_enabled;
        }

        private void Awake()
        {
            // An empty stepId never subscribes. OnDestroy repeats this check so that the two stay
            // paired.
            if (string.IsNullOrEmpty(this.stepId)) return;

            TutorialManager.TriggerFired += OnTutorialTriggerFired;
        }

        private IEnumerator Start()
        {
            // In-session mode skips saved progress and reacts only to live events.
            if (this.inSession) yield break;

            while (BackendManager.Instance == null)
            {
                yield return null;
            }

            while (!BackendManager.Instance.IsInitialized)
            {
                yield return null;
            }

            // Tests the Started bit of the saved step state. The OR keeps a true set by an event
            // during the wait.
            bool isStarted = (((Selrolor.Zombicide.Tutorial.ITutorialStepsState)BackendManager.Instance.Data.Tutorial).GetStepState(this.stepId) & BackendTutorialStepStates.Started) == BackendTutorialStepStates.Started;
            this.IsTriggered = this.IsTriggered || isStarted;
        }

        private void OnDestroy()
        {
            if (string.IsNullOrEmpty(this.stepId)) return;

            TutorialManager.TriggerFired -= OnTutorialTriggerFired;
        }
    }
}
