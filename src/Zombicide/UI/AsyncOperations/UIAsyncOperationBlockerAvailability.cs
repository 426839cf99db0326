/*
 * Reports available while the injected UIAsyncOperationBlocker holds at least one reason; Init
 * passes the injected blocker to the base class through Install.
 */
using UnityEngine;
using Zenject;

namespace Selrolor.Zombicide.UI.AsyncOperations
{
    public class UIAsyncOperationBlockerAvailability : UIAvailability<UIAsyncOperationBlocker>
    {
        public UIAsyncOperationBlockerAvailability() { }

        [Inject]
        private void Init(UIAsyncOperationBlocker data)
        {
            Install(data);
        }

        protected override bool GetAvailability()
        {
            return Data != null && Data.IsActive;
        }
    }
}
