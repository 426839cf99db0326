/*
 * Logs a tutorial-step event for steps marked for analytics. Each logged step is numbered by a
 * static counter, always reports the status "completed" and carries the current tutorial-complete
 * flag and the time spent on the step.
 */
using System.Collections.Generic;
using Selrolor.Zombicide.UI.Tutorial;
using Selrolor.Zombicide.Services.AmplitudeSDK.Helpers;

namespace Selrolor.Zombicide.Services.AmplitudeSDK.Events
{
    public struct AmplitudeTutorialStepEvent
    {
        /// <summary>
        /// Static, so the count is shared by every instance for the life of the process and is not
        /// reset anywhere in this type.
        /// </summary>
        static int numberInSequence = 0;
        public UITutorialStep TutorialStep;
        public int TimeOnStep;

        public void LogEvent()
        {
            // Untracked steps return before the increment, so they do not use up a sequence
            // number.
            if (TutorialStep.trackInAnalytics == false)
                return;

            var eventProperties = new Dictionary<string, object>
            {
                { "step_id", TutorialStep.Id },
                { "step_sequence_number", numberInSequence },
                { "step_status", "completed" },
                { "is_tuto_complete", AmplitudeTutorialHelper.IsTutorialComplete() },
                { "time_on_step", TimeOnStep }
            };
            AmplitudeManager.LogEvent("TUTORIAL_STEP", eventProperties);
            // The increment comes after logging, so the first tracked step is sent as 0.
            numberInSequence++;
        }
    }
}
