// Stand-in for Unity IAP (UnityEngine.Purchasing): the billing stand-in. Initializing succeeds
// with the products the caller configured (each priced $0.99, titled by its id); every purchase fails
// with PaymentDeclined through OnPurchaseFailed unless a test has set StoreStandIn.PayPurchases. Nothing reaches a store.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Purchasing.StandIn;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable, Subscription }

    public enum PurchaseProcessingResult { Complete, Pending }

    public enum PurchaseFailureReason
    {
        PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid, UserCancelled,
        PaymentDeclined, DuplicateTransaction, Unknown
    }

    public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }

    public class ProductDefinition
    {
        public ProductDefinition(string id, string storeSpecificId, ProductType type)
        {
            this.id = id;
            this.storeSpecificId = storeSpecificId ?? id;
            this.type = type;
        }

        public ProductDefinition(string id, ProductType type) : this(id, id, type) { }

        public string id { get; private set; }
        public string storeSpecificId { get; private set; }
        public ProductType type { get; private set; }

        public override bool Equals(object obj) { return obj is ProductDefinition other && other.id == id; }
        public override int GetHashCode() { return id == null ? 0 : id.GetHashCode(); }
    }

    public class ProductMetadata
    {
        public ProductMetadata(string priceString, string title, string description, string currencyCode, decimal localizedPrice)
        {
            localizedPriceString = priceString;
            localizedTitle = title;
            localizedDescription = description;
            isoCurrencyCode = currencyCode;
            this.localizedPrice = localizedPrice;
        }

        public string localizedPriceString { get; private set; }
        public string localizedTitle { get; private set; }
        public string localizedDescription { get; private set; }
        public string isoCurrencyCode { get; private set; }
        public decimal localizedPrice { get; private set; }
    }

    public class Product
    {
        internal Product(ProductDefinition definition, ProductMetadata metadata)
        {
            this.definition = definition;
            this.metadata = metadata;
            // Every product starts available here, whereas in Unity IAP the store's answer decides
            // availableToPurchase.
            availableToPurchase = true;
        }

        public ProductDefinition definition { get; private set; }
        public ProductMetadata metadata { get; internal set; }
        public bool availableToPurchase { get; internal set; }
        // set by a paid purchase: "standin-" and a new id
        public string transactionID { get; internal set; }
    }

    public class ProductCollection
    {
        readonly Dictionary<string, Product> byId = new Dictionary<string, Product>();

        internal ProductCollection(IEnumerable<Product> products)
        {
            foreach (var p in products) byId[p.definition.id] = p;
            set = new HashSet<Product>(byId.Values);
        }

        public HashSet<Product> set { get; private set; }

        public Product WithID(string id) { return id != null && byId.TryGetValue(id, out var p) ? p : null; }
    }

    public class PurchaseEventArgs
    {
        internal PurchaseEventArgs(Product purchasedProduct) { this.purchasedProduct = purchasedProduct; }

        public Product purchasedProduct { get; private set; }
    }

    public interface IStoreListener
    {
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
        void ConfirmPendingPurchase(Product product);
    }

    public interface IStoreExtension { }

    public interface IExtensionProvider
    {
        T GetExtension<T>() where T : IStoreExtension;
    }

    public interface IAppleExtensions : IStoreExtension
    {
        void RegisterPurchaseDeferredListener(Action<Product> callback);
    }

    public interface IStoreConfiguration { }

    public interface IGooglePlayConfiguration : IStoreConfiguration
    {
        void SetPublicKey(string key);
    }

    public interface IPurchasingModule { }

    public class StandardPurchasingModule : IPurchasingModule
    {
        static StandardPurchasingModule instance;

        StandardPurchasingModule() { }

        public static StandardPurchasingModule Instance() { return instance ?? (instance = new StandardPurchasingModule()); }
    }

    public class ConfigurationBuilder
    {
        readonly StandInStoreConfiguration configuration = new StandInStoreConfiguration();

        ConfigurationBuilder() { }

        /// <summary>
        /// Both module arguments are ignored here; in Unity IAP the modules supply the stores and
        /// their configurations.
        /// </summary>
        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest) { return new ConfigurationBuilder(); }

        public HashSet<ProductDefinition> products { get; } = new HashSet<ProductDefinition>();

        public T Configure<T>() where T : IStoreConfiguration
        {
            if (configuration is T t) return t;
            throw new ArgumentException("No store configuration " + typeof(T).Name + " in the stand-in store");
        }
    }

    public static class UnityPurchasing
    {
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            if (listener == null) throw new ArgumentNullException(nameof(listener));
            if (builder == null) throw new ArgumentNullException(nameof(builder));
            var products = builder.products.Select(d => new Product(d, new ProductMetadata("$0.99", d.id, "", "USD", 0.99m))).ToList();
            var store = new StandInStore(listener, new ProductCollection(products));
            // OnInitialized is called before Initialize returns here, whereas Unity IAP calls it
            // later, once the store has answered, and may call OnInitializeFailed instead.
            listener.OnInitialized(store, store);
        }
    }

    // the stand-in store checks no signature, so it needs no key
    internal sealed class StandInStoreConfiguration : IGooglePlayConfiguration
    {
        public void SetPublicKey(string key) { }
    }

    internal sealed class StandInStore : IStoreController, IExtensionProvider, IAppleExtensions
    {
        readonly IStoreListener listener;
        readonly HashSet<Product> pending = new HashSet<Product>();

        internal StandInStore(IStoreListener listener, ProductCollection products)
        {
            this.listener = listener;
            this.products = products;
        }

        public ProductCollection products { get; private set; }

        // unpaid (PaymentDeclined) unless StoreStandIn.PayPurchases
        public void InitiatePurchase(Product product)
        {
            if (product == null || products.WithID(product.definition.id) != product || !product.availableToPurchase)
            {
                listener.OnPurchaseFailed(product, PurchaseFailureReason.ProductUnavailable);
                return;
            }
            if (pending.Contains(product))
            {
                listener.OnPurchaseFailed(product, PurchaseFailureReason.ExistingPurchasePending);
                return;
            }
            if (!StoreStandIn.PayPurchases)
            {
                listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                return;
            }
            product.transactionID = "standin-" + Guid.NewGuid().ToString("N");
            StoreStandIn.PaidTransactions.Add(product.transactionID);
            // ProcessPurchase runs before InitiatePurchase returns here, whereas Unity IAP reports
            // the outcome later, from the store.
            if (listener.ProcessPurchase(new PurchaseEventArgs(product)) == PurchaseProcessingResult.Pending) pending.Add(product);
        }

        /// <summary>
        /// Only the pending mark is dropped here; Unity IAP also tells the store to finish the
        /// transaction.
        /// </summary>
        public void ConfirmPendingPurchase(Product product) { if (product != null) pending.Remove(product); }

        public T GetExtension<T>() where T : IStoreExtension
        {
            if (this is T t) return t;
            throw new ArgumentException("No store extension " + typeof(T).Name + " in the stand-in store");
        }

        // no purchase is ever deferred here
        public void RegisterPurchaseDeferredListener(Action<Product> callback) { }
    }
}

namespace UnityEngine.Purchasing.StandIn
{
    // Stand-in only: PayPurchases is false by default; a test that sets it puts it back with Reset (Runtime.Reset does not)
    public static class StoreStandIn
    {
        public static bool PayPurchases { get; set; }

        public static List<string> PaidTransactions { get; } = new List<string>();

        public static void Reset()
        {
            PayPurchases = false;
            PaidTransactions.Clear();
        }
    }
}
