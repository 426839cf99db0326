/*
 * Text view that shows a badge while a count is positive. Start finds the Text and takes the first
 * child as the badge object. Refresh shows the badge with either the count or a fixed text, and
 * hides it when the count is zero or less.
 */
using UnityEngine;
using UnityEngine.UI;

using Selrolor.Zombicide.UI;

namespace Selrolor.Zombicide.UI
{
    public abstract class UINotificationBubbleView<T> : UITextView<T>
    {
        protected abstract int GetNotificationNumber();

        /// <summary>
        /// When true, the badge shows GetNotificationText instead of the number.
        /// </summary>
        [SerializeField]
        private bool _useTextInsteadOfNumber;

        private Transform _child;

        protected virtual string GetNotificationText()
        {
            return "!";
        }

        protected override void Start()
        {
            // Takes the first Text found on this object or its children.
            this.UIText = this.GetComponentInChildren<Text>();
            if (null == this.UIText)
            {
                Debug.LogWarning(UIAssertsMessages.GetMissingReferenceMsg("uiText"), this);
            }

            _child = this.transform.GetChild(0);
            if (null == _child)
            {
                Debug.LogWarning(UIAssertsMessages.GetMissingReferenceMsg("notifactionBubble"), this);
            }

            base.Start();
        }

        /// <summary>
        /// Does not call base.Refresh, and does nothing when the Text or the badge is missing.
        /// Example: a count of 3 shows the badge reading 3, or "!" when _useTextInsteadOfNumber is
        /// set; a count of 0 hides it.
        /// </summary>
        public override void Refresh()
        {
            if (null == this.UIText || null == _child)
            {
                return;
            }

            int num = this.GetNotificationNumber();
            if (num > 0)
            {
                _child.gameObject.SetActive(true);

                this.UIText.Format(_useTextInsteadOfNumber ? GetNotificationText() : num.ToString());
            }
            else
            {
                _child.gameObject.SetActive(false);
            }
        }
    }
}
