/*
 * Mirrors the base counter's current and maximum counts onto a UI Slider, on each change and once
 * at start.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Selrolor.Zombicide.UI.Effects
{
    public class UISliderCounterEffect : UICounterEffect
    {
        [SerializeField] private Slider uiSlider;

        protected override void Changing()
        {
            if (uiSlider != null)
            {
                uiSlider.maxValue = MaxCount;
                uiSlider.value = CurrentCount;
            }
            base.Changing();
        }

        /// <summary>
        /// Falls back to a Slider on the same object; if there is none it logs a warning and
        /// disables itself before base Start runs, so base Start is skipped.
        /// </summary>
        protected override void Start()
        {
            if (uiSlider == null)
            {
                uiSlider = GetComponent<Slider>();
            }
            if (uiSlider == null)
            {
                Debug.LogWarning(UIAssertsMessages.GetMissingReferenceMsg("uiSlider"), this);
            }

            if (uiSlider == null)
            {
                enabled = false;
                return;
            }

            base.Start();

            uiSlider.maxValue = MaxCount;
            uiSlider.value = CurrentCount;

        }
    }
}
