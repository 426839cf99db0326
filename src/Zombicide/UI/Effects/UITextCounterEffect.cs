/*
 * Writes the base counter's current, maximum and target counts into a UI Text through Format, on
 * each change and on every enable.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Selrolor.Zombicide.UI.Effects
{
    public class UITextCounterEffect : UICounterEffect
    {
        [SerializeField] private Text uiText;

        protected override void Changing()
        {
            if (uiText != null)
            {
                uiText.Format(CurrentCount, MaxCount, TargetCount);
            }

            base.Changing();
        }

        /// <summary>
        /// Looks up a Text on the same object if none is set; without one it warns and disables
        /// itself. Base Start is called here on every enable, not only the first.
        /// </summary>
        protected virtual void OnEnable()
        {
            if (uiText == null)
            {
                uiText = GetComponent<Text>();
            }
            if (uiText == null)
            {
                Debug.LogWarning(UIAssertsMessages.GetMissingReferenceMsg("uiText"), this);
            }

            if (uiText == null)
            {
                enabled = false;
                return;
            }

            base.Start();

            uiText.Format(CurrentCount, MaxCount, TargetCount);
        }
    }
}
