/*
 * Base view that writes text to either a TextMeshPro UGUI label or a legacy uGUI Text through one
 * MaskableGraphic reference. Each text method tries the TextMeshProUGUI cast first, then Text, and
 * does nothing for a null reference or any other graphic type. At Start the label comes from the
 * serialized field or from a MaskableGraphic on the same GameObject. Assigning a new label
 * refreshes the view if it has started and is active.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Selrolor.Zombicide.UI
{
    public abstract class UITextMeshProView<T> : UIView<T>
    {
        [SerializeField]
        private MaskableGraphic uiText;

        public MaskableGraphic UIText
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

        /// <summary>
        /// Each overload forwards its arguments unchanged to the Format call of whichever label
        /// type matches.
        /// </summary>
        public void FormatText(object arg0)
        {
            if (this.uiText == null)
            {
                return;
            }

            TextMeshProUGUI tmp = this.uiText as TextMeshProUGUI;

            if (tmp != null)
            {
                tmp.Format(arg0);
                return;
            }

            Text text = this.uiText as Text;

            if (text != null)
            {
                text.Format(arg0);
                return;
            }
        }

        public void FormatText(object arg0, object arg1)
        {
            if (this.uiText == null)
            {
                return;
            }

            TextMeshProUGUI tmp = this.uiText as TextMeshProUGUI;

            if (tmp != null)
            {
                tmp.Format(arg0, arg1);
                return;
            }

            Text text = this.uiText as Text;

            if (text != null)
            {
                text.Format(arg0, arg1);
                return;
            }
        }

        public void FormatText(object arg0, object arg1, object arg2)
        {
            if (this.uiText == null)
            {
                return;
            }

            TextMeshProUGUI tmp = this.uiText as TextMeshProUGUI;

            if (tmp != null)
            {
                tmp.Format(arg0, arg1, arg2);
                return;
            }

            Text text = this.uiText as Text;

            if (text != null)
            {
                text.Format(arg0, arg1, arg2);
                return;
            }
        }

        public void FormatText(params object[] args)
        {
            if (this.uiText == null)
            {
                return;
            }

            TextMeshProUGUI tmp = this.uiText as TextMeshProUGUI;

            if (tmp != null)
            {
                tmp.Format(args);
                return;
            }

            Text text = this.uiText as Text;

            if (text != null)
            {
                text.Format(args);
                return;
            }
        }

        /// <summary>
        /// Assigns the text property directly, with no formatting.
        /// </summary>
        public void SetText(string text)
        {
            if(this.uiText == null)
            {
                return;
            }

            TextMeshProUGUI tmp = this.uiText as TextMeshProUGUI;

            if(tmp != null)
            {
                tmp.text = text;
                return;
            }

            Text _text = this.uiText as Text;

            if(_text != null)
            {
                _text.text = text;
                return;
            }
        }


        protected override void Start()
        {
            if (this.uiText == null)
            {
                // Any MaskableGraphic is accepted here; if it is not a text type, no warning is
                // raised and the text methods have no effect.
                this.uiText = this.GetComponent<MaskableGraphic>();
            }

            if (this.uiText == null)
            {
                Debug.LogWarning(UIAssertsMessages.GetMissingReferenceMsg("uiText"), this);
            }

            base.Start();
        }

        protected UITextMeshProView()
        {
        }
    }
}
