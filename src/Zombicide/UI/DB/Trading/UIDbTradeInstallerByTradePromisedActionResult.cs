/*
 * Holds an installed BackendInventoryChange and pushes a value converted from its catalog item
 * into this GameObject's children. Install ignores a change whose catalog item and delta both
 * match the current one; otherwise it stores the change and refreshes. Start refreshes once, so
 * the children get a value even before any new install. Subclasses supply the conversion.
 */
using Selrolor.Zombicide.Backend.Inventories;

namespace Selrolor.Zombicide.UI.DB.Trading
{
    public abstract class UIDbTradeInstallerByTradePromisedActionResult<T> : UIContainer<BackendInventoryChange>,
        IUIRefreshable
    {
        protected UIDbTradeInstallerByTradePromisedActionResult()
        {
        }

        public override void Install(BackendInventoryChange value)
        {
            // Matching item and delta means the children already show this value, so the work is
            // skipped.
            if (value.CatalogItem == Data.CatalogItem &&
                value.Delta == Data.Delta)
            {
                return;
            }

            base.Install(value);

            Refresh();
        }

        public void Refresh()
        {
            InstallItemValue(ConvertItemValue(Data.CatalogItem));
        }

        private void Start()
        {
            Refresh();
        }

        protected abstract T ConvertItemValue(IBackendInventoryCatalogItem item);

        protected virtual void InstallItemValue(T value)
        {
            UIContainer<T>.InstallInChildren(gameObject, ConvertItemValue(Data.CatalogItem));
        }
    }
}
