/*
 * Base view that writes into a legacy uGUI Text label, either by direct assignment or through
 * Format calls with one, two, three or any number of arguments. Every text method returns without
 * effect while no label is set. At Start the label comes from the serialized field or from a Text
 * on the same GameObject, with a warning if it is absent. Replacing the label refreshes the view
 * once it has started and is active.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Selrolor.Zombicide.UI
{
    public abstract class UITextView<T> : UIView<T>
    {
        [SerializeField]
        private Text uiText;

        public Text UIText
        {
            get
            {
                return this.uiText;
            }
            set
            {
                if (value == this.uiText)
                {
                    return;
                }

                this.uiText = value;

                this.RefreshOnlyWhenEnabledAndStarted();
            }
        }

        public void FormatText(object arg0)
        {
            if (this.uiText == null)
            {
                return;
            }

            this.uiText.Format(arg0);
        }

        public void FormatText(object arg0, object arg1)
        {
            if (this.uiText == null)
            {
                return;
            }

            this.uiText.Format(arg0, arg1);
        }

        public void FormatText(object arg0, object arg1, object arg2)
        {
            if (this.uiText == null)
            {
                return;
            }

            this.uiText.Format(arg0, arg1, arg2);
        }

        public void FormatText(params object[] args)
        {
            if (this.uiText == null)
            {
                return;
            }

            this.uiText.Format(args);
        }

        public void SetText(string text)
        {
            if(this.uiText == null)
            {
                return;
            }

            // Replaces the whole text, unlike FormatText, which goes through the label's Format
            // call.
            this.uiText.text = text;
        }


        protected override void Start()
        {
            if (this.uiText == null)
            {
                this.uiText = this.GetComponent<Text>();
            }

            if (this.uiText == null)
            {
                Debug.LogWarning(UIAssertsMessages.GetMissingReferenceMsg("uiText"), this);
            }

            base.Start();
        }
    }
}
