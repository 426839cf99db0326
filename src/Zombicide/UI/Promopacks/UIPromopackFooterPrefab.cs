/*
 * Prefab view that loads the layout's FooterPrefab. Once an instance has been created, it installs
 * a separately supplied IBackendPurchase into that instance's children.
 */
using Selrolor.Zombicide.Backend.Purchases;
using Selrolor.Zombicide.Backend.UI;
using Selrolor.Zombicide.UI;
using UnityEngine;

namespace Selrolor.Zombicide.UI.Promopacks
{
    public class UIPromopackFooterPrefab : UIResourcesPrefabView<IBackendUILayoutPromopack>, IUIContainer<IBackendPurchase>
    {
        private IBackendPurchase _purchase;

        /// <summary>
        /// Only stores the purchase. Children receive it later, in OnInstanceCreated, not here.
        /// </summary>
        public void Install(IBackendPurchase value)
        {
            _purchase = value;
        }

        protected override string GetImagePath() {
            return Data?.FooterPrefab ?? string.Empty;
        }

        protected override void OnInstanceCreated()
        {            
            UIContainer<IBackendPurchase>.InstallInChildren(gameObject, _purchase);
        }
    }
}
