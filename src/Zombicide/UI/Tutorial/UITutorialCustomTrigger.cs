using System.ComponentModel;
using UnityEngine;

namespace Selrolor.Zombicide.UI.Tutorial
{
    /// <summary> Base of the custom triggers: a condition a tutorial step waits for (enable or disable trigger
    /// <see cref="TutorialTrigger.custom_trigger"/>). A change of the state is notified to the listeners. </summary>
    public abstract class UITutorialCustomTrigger : MonoBehaviour, INotifyPropertyChanged
    {
        public const string IS_TRIGGERED_PROPERTY = "IsTriggered";

        private bool isTriggered;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary> Whether the condition of the trigger is satisfied. </summary>
        public bool IsTriggered
        {
            get { return this.isTriggered; }
            protected set
            {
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
