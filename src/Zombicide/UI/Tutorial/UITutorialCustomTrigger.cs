/*
 * Base for custom tutorial conditions. A subclass sets IsTriggered, and each real change of value
 * raises PropertyChanged with IS_TRIGGERED_PROPERTY, which TutorialManagerOutGame turns into a
 * custom trigger.
 */
using System.ComponentModel;
using UnityEngine;

namespace Selrolor.Zombicide.UI.Tutorial
{
    // The condition a step's custom_trigger (enable or disable) waits for
    public abstract class UITutorialCustomTrigger : MonoBehaviour, INotifyPropertyChanged
    {
        public const string IS_TRIGGERED_PROPERTY = "IsTriggered";

        private bool isTriggered;

        public event PropertyChangedEventHandler PropertyChanged;

        public bool IsTriggered
        {
            get { return this.isTriggered; }
            protected set
            {
                // Assigning the same value again raises nothing, so a subclass can set it every
                // frame without re-firing the tutorial.
                if (this.isTriggered == value)
                {
                    return;
                }

                this.isTriggered = value;
                this.NotifyPropertyChanged(UITutorialCustomTrigger.IS_TRIGGERED_PROPERTY);
            }
        }

        protected void NotifyPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
