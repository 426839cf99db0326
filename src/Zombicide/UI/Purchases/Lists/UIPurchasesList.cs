/*
 * View that keeps one list item per available purchase, ordered by Order, and reuses item
 * instances it created earlier. Refresh drops destroyed entries, then reactivates or instantiates
 * one item for each shown purchase and installs the purchase into it. Afterwards it deactivates
 * and disposes the items past the shown count. Dispose deactivates and disposes every live item
 * but keeps it in the list for later reuse.
 */
using System.Collections.Generic;
using System.Linq;
using Selrolor.Zombicide.Backend.Purchases;
using Selrolor.Zombicide.Types;
using UnityEngine;

namespace Selrolor.Zombicide.UI.Purchases.Lists
{
    public sealed class UIPurchasesList : UIView<ICollection<IBackendPurchase>>
    {

        #region EditorFields

        [SerializeField]
        private UIWeaponsListCommand onSelection;

        [SerializeField]
        private InstantiationSlot uiListItemSlot;

        /// <summary>
        /// Pooled item transforms in display order. After a refresh, index i holds the item for the
        /// i-th shown purchase.
        /// </summary>
        [SerializeField]
        private readonly List<Transform> uiListItems = new List<Transform>();

        #endregion

        #region Methods : Internal

        public override void Dispose() {
            base.Dispose();

            // Walks backwards so that RemoveAt of a destroyed entry does not shift indices still
            // to be visited.
            for (int i = uiListItems.Count - 1; i >= 0; i--) {
                var uiListItem = uiListItems[i];

                if (uiListItem != null) {
                    uiListItem.gameObject.SetActive(false);
                    UIDisposable.Dispose(uiListItem);
                } else {
                    uiListItems.RemoveAt(i);
                }
            }
        }

        public override void Refresh() {

            // Destroyed entries are pruned first, so the indices used below count only live items.
            for (int i = uiListItems.Count - 1; i >= 0; i--) {
                if (uiListItems[i] == null) {
                    uiListItems.RemoveAt(i);
                }
            }

            var shownCount = 0;
            var items = Data;
            if (items != null) {
                var i = 0;

                // Only purchases whose pack status is available are shown, in ascending Order. For
                // example, available purchases with Order 3 and Order 1 fill slot 0 with the Order
                // 1 purchase and slot 1 with the Order 3 purchase.
                foreach (var item in Data.Where(item => item.GetPurchasePackStatus().IsAvaliable).OrderBy(item => item.Order)) {
                    var listItem = i < uiListItems.Count ? uiListItems[i] : null;

                    i++;

                    if (listItem != null) {
                        listItem.gameObject.SetActive(true);
                    } else {
                        // The selection callback is wired once, when the item is created. Reused
                        // items keep the subscription they already have.
                        listItem = uiListItemSlot.Instantiate();
                        var uiButton = listItem.GetComponent<IUICallback>();
                        if (uiButton != null) {
                            uiButton.OnExecute += OnSelected;
                        }
                        uiListItems.Add(listItem);
                    }

                    if (listItem != null) {
                        UIContainer<IBackendPurchase>.Install(listItem, item);
                    }
                }

                // i is the number of shown purchases, so items from shownCount onward are surplus.
                // For example, 5 pooled items and 3 available purchases leave items 3 and 4 hidden
                // and disposed.
                shownCount = i;
            }

            for (int i = shownCount; i < uiListItems.Count; i++) {
                var uiListItem = uiListItems[i];

                uiListItem.gameObject.SetActive(false);
                UIDisposable.Dispose(uiListItem);
            }
        }

        #endregion

        #region Event Handlers

        private void OnSelected(IUICallback source) {
        }

        #endregion
    }
}
