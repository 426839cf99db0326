/*
 * Adds the Inspector-set reason string to a UIAsyncOperationBlocker, passing this action as the
 * context so the spinner is placed over it.
 */
using UnityEngine;
using Zenject;

namespace Selrolor.Zombicide.UI.AsyncOperations
{
    /// <summary>
    /// UI Action to add reason to UIAsyncOperationBlocker
    /// </summary>   
    public class UIAsyncOperationBlockerAddReasonAction : UIAction
    {
        [SerializeField]
        private string reason;

        [SerializeField]
        private bool isInvisibleBlocker;

        [Inject]
        [SerializeField]
        private UIAsyncOperationBlocker uiBlocker;

        public UIAsyncOperationBlockerAddReasonAction() { }

        protected override void Execution()
        {
            // When neither injection nor the Inspector supplied a blocker, resolves one from the
            // Zenject container found for this object and keeps it in the field for later calls.
            if (null == uiBlocker)
            {
                var container = Zenject.ZenjectLocator.GetContainer(this);
                if (null != container)
                {
                    uiBlocker = container.TryResolve<UIAsyncOperationBlocker>();
                }
            }

            if (null == uiBlocker)
            {
                Debug.LogWarning(UIAssertsMessages.GetMissingReferenceMsg("uiBlocker"), this);
                return;
            }

            // Invisible mode sets only InvisibleBlocking, which shows the overlay but no spinner;
            // otherwise both flags are set, so the spinner shows too.
            var blockingMode = isInvisibleBlocker ? UIAsyncOperationBlockingMode.InvisibleBlocking : UIAsyncOperationBlockingMode.VisibleBlocking | UIAsyncOperationBlockingMode.InvisibleBlocking;
            uiBlocker.AddReason(reason, this, blockingMode);
        }
    }
}
