/*
 * Base view for components that drive a uGUI Graphic. At Start the graphic comes from the
 * serialized field or, failing that, from a Graphic on the same GameObject. Assigning a different
 * graphic later refreshes the view if it has started and is enabled and active; otherwise the view
 * is marked dirty for OnEnable.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Selrolor.Zombicide.UI
{
    public abstract class UIGraphicView<T> : UIView<T>
    {
        [SerializeField]
        private Graphic uiGraphic;

        public Graphic UIGraphic
        {
            get
            {
                return this.uiGraphic;
            }
            set
            {
                if (value == this.uiGraphic)
                {
                    return;
                }

                this.uiGraphic = value;

                this.RefreshOnlyWhenEnabledAndStarted();
            }
        }


        protected override void Start()
        {
            if (this.uiGraphic == null)
            {
                this.uiGraphic = this.GetComponent<Graphic>();
            }

            // The warning does not stop startup: base.Start still runs, so the view refreshes even
            // without a graphic.
            if (this.uiGraphic == null)
            {
                Debug.LogWarning(UIAssertsMessages.GetMissingReferenceMsg("uiGraphic"), this);
            }

            base.Start();
        }

        protected UIGraphicView()
        {
        }
    }
}
