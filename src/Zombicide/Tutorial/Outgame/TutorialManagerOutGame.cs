/*
 * Builds an out-of-game tutorial manager from a list of steps, skipping null entries. It turns
 * each step's custom trigger objects into calls to Trigger(custom_trigger) whenever one of them
 * raises PropertyChanged.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Selrolor.Zombicide.UI.Tutorial;

namespace Selrolor.Zombicide.Tutorial.Outgame
{
    public class TutorialManagerOutGame : TutorialManager
    {
        public TutorialManagerOutGame(UITutorialLayerManager layerManager, IEnumerable<UITutorialStep> steps)
            : base(layerManager)
        {
            // A null list adds no steps and tracks no triggers.
            if (steps == null)
            {
                return;
            }

            foreach (UITutorialStep step in steps)
            {
                if (step == null)
                {
                    continue;
                }

                this._tutorialSteps.Add(step);
                this.TrackCustomTrigger(step.enableTrigger, step.enableCustomTrigger);
                this.TrackCustomTrigger(step.disableTrigger, step.disableCustomTrigger);
            }
        }

        private void TrackCustomTrigger(TutorialTrigger trigger, UITutorialCustomTrigger customTrigger)
        {
            if (trigger != TutorialTrigger.custom_trigger || customTrigger == null)
            {
                return;
            }

            // Removing before adding keeps one handler per trigger object. A trigger shared by a
            // step's enable and disable, or by several steps, therefore fires Trigger only once
            // per change.
            customTrigger.PropertyChanged -= this.OnCustomTriggerPropertyChanged;
            customTrigger.PropertyChanged += this.OnCustomTriggerPropertyChanged;
        }

        /// <summary>
        /// Any property change from any tracked trigger raises the same custom_trigger, and the
        /// sender is not passed on.
        /// </summary>
        private void OnCustomTriggerPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            this.Trigger(TutorialTrigger.custom_trigger);
        }
    }
}
