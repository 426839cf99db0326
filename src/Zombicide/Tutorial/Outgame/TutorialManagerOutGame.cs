using System.Collections.Generic;
using System.ComponentModel;
using Selrolor.Zombicide.UI.Tutorial;

namespace Selrolor.Zombicide.Tutorial.Outgame
{
    /// <summary>
    /// Tutorial of the camp (out of the board game): its steps come from the steps setter of the scene; a change of
    /// a step's custom trigger fires <see cref="TutorialTrigger.custom_trigger"/>
    /// </summary>
    public class TutorialManagerOutGame : TutorialManager
    {
        public TutorialManagerOutGame(UITutorialLayerManager layerManager, IEnumerable<UITutorialStep> steps)
            : base(layerManager)
        {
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

            customTrigger.PropertyChanged -= this.OnCustomTriggerPropertyChanged;
            customTrigger.PropertyChanged += this.OnCustomTriggerPropertyChanged;
        }

        private void OnCustomTriggerPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            this.Trigger(TutorialTrigger.custom_trigger);
        }
    }
}
