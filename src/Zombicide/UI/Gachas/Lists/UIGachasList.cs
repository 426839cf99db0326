/*
 * Shows gachas as a pooled list of item transforms. Refresh first drops destroyed entries, then
 * sorts the gachas by Order and walks them. Each gacha reuses the pooled item at its position,
 * reactivating it, or instantiates a new one from the slot, hooks its callback to OnSelected and
 * adds it to the pool. The gacha is then installed into that item. Pool entries beyond the gacha
 * count are hidden and disposed but kept for reuse. Dispose hides and disposes every live item.
 */
using System.Collections.Generic;
using Selrolor.Zombicide.Backend.Gachas;
using UnityEngine;
using System.Linq;
using Selrolor.Zombicide.Types;

namespace Selrolor.Zombicide.UI.Gachas.Lists
{
    public sealed class UIGachasList : UIView<IList<IBackendGachasCatalogItem>>
    {
        /// <summary>
        /// Pool of item transforms. After a refresh, index i holds the item showing the i-th gacha
        /// in sorted order.
        /// </summary>
        [SerializeField]
        private readonly List<Transform> uiListItems = new List<Transform>();
        [SerializeField]
        private UIWeaponsListCommand onSelection;
        [SerializeField]
        private InstantiationSlot uiListItemSlot;

        public override void Dispose()
        {
            base.Dispose();
            // The loop walks backwards so that RemoveAt on a destroyed entry does not shift the
            // entries still to be visited.
            for ( var i = uiListItems.Count - 1; i >= 0; i-- )
            {
                var uiListItem = uiListItems[i];
                if ( uiListItem != null )
                {
                    uiListItem.gameObject.SetActive( false );
                    UIDisposable.Dispose( uiListItem );
                }
                else
                {
                    uiListItems.RemoveAt( i );
                }
            }
        }

        public override void Refresh()
        {
            // Destroyed items compare equal to null in Unity. Purging them first keeps the pool
            // indices aligned with the gacha positions below.
            for ( var i = uiListItems.Count - 1; i >= 0; i-- )
            {
                if ( uiListItems[i] == null )
                {
                    uiListItems.RemoveAt( i );
                }
            }

            var gachaCatalogItems = Data;
            if ( gachaCatalogItems != null )
            {
                var uiListItemIndex =  0;
                // Ascending Order decides which pooled item shows which gacha.
                var sortedDataSet = Data
                    .OrderBy(item => item.Order);

                foreach ( var item in sortedDataSet )
                {
                    var uiListItem = uiListItemIndex < uiListItems.Count ? uiListItems[uiListItemIndex] : null;
                    uiListItemIndex++;
                    if ( uiListItem != null )
                    {
                        uiListItem.gameObject.SetActive( true );
                    }
                    else
                    {
                        uiListItem = uiListItemSlot.Instantiate();
                        var uiCallback = uiListItem.GetComponent<IUICallback>();
                        if ( uiCallback != null )
                        {
                            uiCallback.OnExecute += OnSelected;
                        }
                        uiListItems.Add( uiListItem );
                    }

                    if ( uiListItem != null )
                    {
                        UIContainer<IBackendGachasCatalogItem>.Install( uiListItem, item );
                    }
                }
            }

            // Example: 3 gachas with 5 pooled items hide and dispose items 3 and 4, which remain
            // available for a later, longer list.
            var count = gachaCatalogItems == null ? 0 : gachaCatalogItems.Count;
            for ( var i = count; i < uiListItems.Count; i++ )
            {
                var uiListItem = uiListItems[i];
                uiListItem.gameObject.SetActive( false );
                UIDisposable.Dispose( uiListItem );
            }
        }

        private void OnSelected( IUICallback source )
        {
        }
    }
}
