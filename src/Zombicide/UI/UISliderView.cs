/*
 * Base view for components that drive a uGUI Slider. At Start the slider comes from the serialized
 * field or from a Slider on the same GameObject, with a warning if neither exists. Assigning a
 * different slider later refreshes the view if it has started and is active; otherwise the view is
 * marked dirty.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Selrolor.Zombicide.UI
{
    public abstract class UISliderView<T> : UIView<T>
    {
        [SerializeField]
        private Slider uiSlider;

        public Slider UISlider
        {
            get
            {
                return this.uiSlider;
            }
            set
            {
                if (value == this.uiSlider)
                {
                    return;
                }

                this.uiSlider = value;

                this.RefreshOnlyWhenEnabledAndStarted();
            }
        }
        
        protected override void Start()
        {
            if (this.uiSlider == null)
            {
                this.uiSlider = this.GetComponent<Slider>();
            }

            if (this.uiSlider == null)
            {
                Debug.LogWarning(UIAssertsMessages.GetMissingReferenceMsg("uiSlider"), this);
            }

            base.Start();
        }

        protected UISliderView()
        {
        }
    }
}
