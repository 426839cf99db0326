/*
 * Wraps Unity IAP for the game: it initializes the store once behind a promise, starts purchases
 * after pre-checks that show errors in a warning window, and handles the store's callbacks.
 * Initialize registers the manager itself as the UnityPurchasing listener, and OnInitialized or
 * OnInitializeFailed then settles the stored promise. Until then controller is null, and purchase
 * and lookup calls fall back to error messages or null. When the store reports a completed
 * purchase, ProcessPurchase unlocks the matching character or bundle, using the
 * showUnlockedCharacter flag set by the last PurchaseProduct call, and updates shop analytics.
 */
using System.Collections.Generic;
using System.Linq;
using GameAssets.Scripts.Backend.Characters;
using Selrolor.Zombicide.Backend;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Backend.Catalogs;
using Selrolor.Zombicide.Constants;
using Selrolor.Zombicide.Tools;
using RSG;
using UnityEngine;
using UnityEngine.Purchasing;
using Selrolor.Zombicide.Services.AmplitudeSDK;
using Selrolor.Zombicide.Services.AmplitudeSDK.Handlers;
using Selrolor.Zombicide.Services.AmplitudeSDK.Events;
using Selrolor.Zombicide.UI;
using Selrolor.Zombicide.UI.WarningPopup;

namespace Selrolor.Zombicide.Purchases {
    public class IAPManager : IIAPManager, IStoreListener, IInitializable {
        private const string RESTORING_PURCHASE_SUCCESS_INFO_KEY = "lo_og_settings_restore_purchases_success";
        private const string RESTORING_PURCHASE_FAILURE_INFO_KEY = "lo_og_settings_restore_purchases_failure";
        private IAppleExtensions appleExtensions;
        private readonly ConfigurationBuilder builder;
        private IStoreController controller;
        private IExtensionProvider extensions;

        /// <summary>
        /// Non-null only while an initialization is in flight; concurrent Initialize callers share
        /// it, and whichever store callback settles it also clears it.
        /// </summary>
        private Promise initializePromise;
        private readonly List<Product> pendingPurchases = new List<Product>();
        private Promise<Product> purchasePromise;
        /// <summary>
        /// Carried from PurchaseProduct to ProcessPurchase to decide whether the unlock is shown to
        /// the player; reset after each processed purchase.
        /// </summary>
        private bool showUnlockedCharacter;

        /// <summary>
        /// Null before initialization succeeds, so callers must check for null rather than for an
        /// empty collection.
        /// </summary>
        public ICollection<Product> Products {
            get {
                return controller != null ? controller.products.set : null;
            }
        }

        public ICollection<ProductDefinition> ProductsDefinitions {
            get { return builder.products; }
        }

        public IAPManager() {
            var module = StandardPurchasingModule.Instance();
            builder = ConfigurationBuilder.Instance(module);


            builder.Configure<IGooglePlayConfiguration>().SetPublicKey("YOUR_GOOGLE_PLAY_PUBLIC_KEY");
        }

        public void ConfirmPurchase(Product product) {
            if (product == null) {
                return;
            }
            if (controller == null) {
                return;
            }
            if (pendingPurchases.Contains(product)) {
                return;
            }
            controller.ConfirmPendingPurchase(product);
            pendingPurchases.Remove(product);
        }

        public IPromise<Product> PromisePurchaseProduct(Product product) {
            return Promise<Product>.Resolved(product);
        }

        public void PurchaseProduct(string productId, bool showUnlockOnSuccess) {
            // The purchase analytics state is sent before any check, so it is recorded even when
            // the purchase never starts.
            SendAnalyticsEvents(ShopItemFocusState.purchase);
            
            showUnlockedCharacter = showUnlockOnSuccess;

            // The checks run in sequence and each failure overwrites the previous message, so the
            // last failing check wins. Example: with no controller, product is null and gives
            // 'Product is not defined', which is then replaced by the not-initialized message, and
            // that in turn by the network message if offline.
            string messageError = string.Empty;
            Product product = controller != null ? controller.products.WithID(productId) : null;
            if (product == null) {
                messageError = "Product is not defined";
            }
            if (product != null && !product.availableToPurchase) {
                messageError = "Product is not available";
            }
            if (controller == null) {
                messageError = "Billing in not initialized";
            }
            if (Application.internetReachability == NetworkReachability.NotReachable) {
                messageError = "Network connection unreachable. Purchases unavailable right now";
            }

            if (string.IsNullOrEmpty(messageError)) {
                // Only starts the store flow; the outcome arrives later through ProcessPurchase or
                // OnPurchaseFailed.
                controller.InitiatePurchase(product);
            } else {
                var warningWindow = UIWindowsManager.Instance != null ? UIWindowsManager.Instance.GetWindow(UIWindowID.warning_bar) : null;
                // Without a warning window the error is dropped with no log.
                if (null == warningWindow) return;
                warningWindow.Open();
                UIContainer<UIWarningData>.InstallInChildren(warningWindow, new UIWarningData(messageError));
            }
        }

        public bool IsInitialized {
            // OnInitialized sets both references together, so if either is null, initialization
            // has not succeeded.
            get { return controller != null && extensions != null; }
        }

        public IPromise Initialize() {
            if (IsInitialized) {
                return Promise.Resolved();
            }
            // Repeated calls while waiting get the same promise instead of starting a second
            // UnityPurchasing.Initialize.
            if (initializePromise != null) {
                return initializePromise;
            }
            // With no network the call rejects at once and stores nothing, so a later call can try
            // again.
            if (Application.internetReachability == NetworkReachability.NotReachable) {
                return Promise.Rejected(new NetworkUnreachableException());
            }
            var portalUnavailableData = new Promise();
            // The promise is stored before UnityPurchasing.Initialize because the store callback
            // reads initializePromise to settle it.
            initializePromise = portalUnavailableData;
            UnityPurchasing.Initialize(this, builder);
            return portalUnavailableData;
        }

        private void OnDeferred(Product item) {
        }

        #region IStoreListener

        public void OnInitialized(IStoreController controller, IExtensionProvider extensions) {
            this.controller = controller;
            this.extensions = extensions;
            // The deferred-purchase listener is registered here because the extension provider
            // only exists once initialization succeeds.
            appleExtensions = this.extensions.GetExtension<IAppleExtensions>();
            appleExtensions.RegisterPurchaseDeferredListener(OnDeferred);
            var resource = initializePromise;
            // The field is cleared before resolving, so continuations that call Initialize again
            // take the IsInitialized path.
            initializePromise = null;
            resource.Resolve();
        }

        public void OnInitializeFailed(InitializationFailureReason error) {
            switch (error) {
                case (InitializationFailureReason.AppNotKnown):
                    Debug.LogError("[IAP] Initializing billing failed. Is your App correctly uploaded on the relevant publisher console?");
                    break;
                case (InitializationFailureReason.PurchasingUnavailable):
                    Debug.LogError("[IAP] Initializing billing failed. Billing disabled!");
                    break;
                case (InitializationFailureReason.NoProductsAvailable):
                    Debug.LogError("[IAP] Initializing billing failed. No products available for purchase!");
                    break;
                default:
                    Debug.LogError("[IAP] Initializing billing failed. Unknown error!");
                    break;
            }
            var resource = initializePromise;
            // Clearing before rejecting lets a rejection handler call Initialize again and start a
            // fresh attempt instead of getting back this rejected promise.
            initializePromise = null;
            resource.Reject(new IAPInitializationException(error));
        }

        public void OnPurchaseFailed(Product item, PurchaseFailureReason r) {
            Debug.LogError(string.Format("[IAP] Purchasing product '{0}' with store ID = '{1}' failed with Reason = {2}", item.definition.id, item.definition.storeSpecificId, r));
            // The failure is reported to analytics as purchase_confirmed_user. Any pending
            // purchase promise is taken and cleared before rejection, so it settles only once.
            SendAnalyticsEvents(ShopItemFocusState.purchase_confirmed_user);
            var resource = purchasePromise;
            purchasePromise = null;
            if (resource != null) {
                resource.Reject(new IAPPurchaseException(r));
            }
        }

        public void RestorePurchases() {
        }

        private void OnTransactionsRestored(bool success) {
            if (success) {
                UIWindowsHelper.ShowLocalizedInfo(RESTORING_PURCHASE_SUCCESS_INFO_KEY);
            } else {
                UIWindowsHelper.ShowLocalizedInfo(RESTORING_PURCHASE_FAILURE_INFO_KEY);
                Debug.LogError("[IAP] Transactions restoring failed");
            }
        }

        public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e) {
            // The promise is taken and cleared first, so it settles only once, and only after the
            // unlock and analytics have run.
            var resource = purchasePromise;
            purchasePromise = null;
            UnlockPurchasedCharacters(e.purchasedProduct);
            // Reset so that a purchase the store delivers without a preceding PurchaseProduct call
            // does not reuse an earlier show-unlock choice.
            showUnlockedCharacter = false;
            SendAnalyticsEvents(ShopItemFocusState.purchase_confirmed_first_party);
            if (resource != null) {
                resource.Resolve(e.purchasedProduct);
            }
            // Complete tells Unity IAP the transaction is finished, so it is not delivered to
            // ProcessPurchase again.
            return PurchaseProcessingResult.Complete;
        }

        private void SendAnalyticsEvents(ShopItemFocusState state) {
            AmplitudeShopItemFocusEventHandler.Instance.SetState(state);

            // Only a store-confirmed purchase marks the user as a payer, both in Amplitude and in
            // its local property storage.
            if (state == ShopItemFocusState.purchase_confirmed_first_party) {

                var userProperties = new Dictionary<string, object> { { "is_payer", true } };
                AmplitudeManager.SetUserProperties(userProperties);
                AmplitudeManager.Storage.UpdateProperties(userProperties);
            }
        }

        private void UnlockPurchasedCharacters(Product product) {
            // Characters are searched before bundles and the first IapId match returns, so an id
            // shared by a character and a bundle unlocks only the character.
            foreach (var character in Singleton<BackendManager>.Instance.Data.Characters.Values) {
                if (character.StaticInfo.IapId == product.definition.id) {
                    BackendCharacterHelper.UnlockCharacter(
                        ConstantsCharacters.GetCharacterById(character.Id),
                        AmplitudeContentUnlockReason.Bought, showUnlockedCharacter);
                    return;
                }
            }

            foreach (var bundle in Singleton<BackendManager>.Instance.Data.CharactersBundles.Values) {
                if (bundle.IapId == product.definition.id) {
                    BackendCharacterHelper.UnlockBundle(bundle, showUnlockedCharacter);
                    return;
                }
            }

            // No match only logs a warning; ProcessPurchase still completes the transaction.
            Debug.LogWarning("Didn't find anything to unlock for purchase product with id: " + product.definition.id);
        }

        #endregion

        public Product GetProductById(string productId) {
            // Returns null for an empty id or before initialization instead of throwing.
            if (string.IsNullOrEmpty(productId) || controller == null || controller.products == null) {
                return null;
            }
            Product product = controller.products.WithID(productId);
            return product;
        }

    }
}
