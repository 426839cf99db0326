/*
 * On refresh, hands the backend's purchase collection to ICollection<IBackendPurchase> containers
 * among its children. It logs a warning and stops when no BackendManager instance exists. Dispose
 * installs null into IList<IBackendPurchase> containers in its children.
 */
using System.Collections.Generic;
using Selrolor.Zombicide.Backend;
using Selrolor.Zombicide.Backend.Purchases;
using Selrolor.Zombicide.Tools;
using UnityEngine;

namespace Selrolor.Zombicide.UI.Purchases.Lists
{
    public sealed class UIPurchasesListInstaller : UIRefreshable
    {
        #region Methods : Internal

        public override void Dispose() {
            UIContainer<IList<IBackendPurchase>>.InstallInChildren(this, null);
        }

        public override void Refresh() {
            // The base refresh runs before the backend lookup, so it runs even when the method
            // returns early.
            base.Refresh();

            var backendManager = Singleton<BackendManager>.Instance;
            if (backendManager == null) {
                Debug.LogWarning(Warning.GetMissingReferenceMsg(), this);
                return;
            }

            UIContainer<ICollection<IBackendPurchase>>.InstallInChildren(this, backendManager.Data.Purchases);
        }

        #endregion
    }
}
