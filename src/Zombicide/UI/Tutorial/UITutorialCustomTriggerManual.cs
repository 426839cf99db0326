namespace Selrolor.Zombicide.UI.Tutorial
{
    /// <summary> Should be used most of the time. </summary>
    public sealed class UITutorialCustomTriggerManual : UITutorialCustomTrigger
    {
        /// <summary>
        /// The only way this trigger changes; it can be set and cleared freely.
        /// </summary>
        public void SetTriggeredState(bool isTriggered)
        {
            this.IsTriggered = isTriggered;
        }
    }
}
