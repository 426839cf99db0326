/*
 * Removes the Inspector-set reason string from a UIAsyncOperationBlocker, mirroring the add
 * action. Strings are compared with Equals, so only an entry added with equal text is removed, and
 * the newest such entry goes first.
 */
using UnityEngine;
using Zenject;

namespace Selrolor.Zombicide.UI.AsyncOperations
{
    /// <summary>
    /// UI Action to remove reason to UIAsyncOperationBlocker
    /// </summary>   
    public class UIAsyncOperationBlockerRemoveReasonAction : UIAction
    {
        [SerializeField]
        private string reason;

        [Inject]
        [SerializeField]
        private UIAsyncOperationBlocker uiBlocker;

        public UIAsyncOperationBlockerRemoveReasonAction() { }

        protected override void Execution()
        {
            // Same fallback as the add action: resolve from the Zenject container when nothing was
            // injected or assigned, and keep the result.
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

            uiBlocker.RemoveReason(reason);
        }
    }
}
