// Stand-in for Unity IAP (UnityEngine.Purchasing), a billing service. There is no store here: every
// purchase is refused as unpaid, and no product has a receipt unless a test's own call gives it one.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
    /// <summary>
    /// Imitates Unity IAP without a store: Initialize hands the listener a controller over the
    /// builder's products at once, and InitiatePurchase always reports PaymentDeclined to that
    /// listener, where Unity IAP would send the purchase to the platform's store.
    /// </summary>
    public enum ProductType { Consumable, NonConsumable, Subscription }
    public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }
    public enum PurchaseFailureReason { PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid, UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown }
    public enum PurchaseProcessingResult { Complete, Pending }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }

    public interface IExtensionProvider { }

    public static class GooglePlay { public const string Name = "GooglePlay"; }
    public static class AppleAppStore { public const string Name = "AppleAppStore"; }

    public class IDs : IEnumerable<KeyValuePair<string, string>>
    {
        readonly List<KeyValuePair<string, string>> ids = new List<KeyValuePair<string, string>>();

        public void Add(string id, params string[] stores)
        {
            foreach (var store in stores) ids.Add(new KeyValuePair<string, string>(store, id));
        }

        public IEnumerator<KeyValuePair<string, string>> GetEnumerator() => ids.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class StandardPurchasingModule
    {
        public static StandardPurchasingModule Instance() => new StandardPurchasingModule();
    }

    public class ConfigurationBuilder
    {
        internal readonly List<Product> products = new List<Product>();

        public static ConfigurationBuilder Instance(StandardPurchasingModule module) => new ConfigurationBuilder();

        public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
        {
            // The store IDs are ignored here; in Unity IAP they give the product's id on each
            // store.
            products.Add(new Product { definition = new ProductDefinition { id = id, type = type } });
            return this;
        }
    }

    public class ProductDefinition
    {
        public string id { get; internal set; }
        public ProductType type { get; internal set; }
    }

    public class Product
    {
        public ProductDefinition definition { get; internal set; }
        /// <summary>
        /// Always true in this stub; in Unity IAP it follows what the store reported for the
        /// product.
        /// </summary>
        public bool availableToPurchase => true;
        public bool hasReceipt => receipt != null;
        string receipt;

        /// <summary>Test call only: as if the store had a paid purchase of this product.</summary>
        public void GiveReceiptForTest(string receipt) => this.receipt = receipt;
    }

    public class ProductCollection
    {
        internal List<Product> all;

        /// <summary>Null when the id is unknown.</summary>
        public Product WithID(string id) => all.FirstOrDefault(p => p.definition.id == id);
    }

    public class PurchaseEventArgs
    {
        public PurchaseEventArgs(Product purchasedProduct) { this.purchasedProduct = purchasedProduct; }

        public Product purchasedProduct { get; }
    }

    public static class UnityPurchasing
    {
        /// <summary>The store set up by the last Initialize, for a test to reach its products.</summary>
        public static IStoreController Store { get; internal set; }

        /// <summary>Hands the listener a store holding one product per AddProduct.</summary>
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var store = new StoreController { listener = listener, products = new ProductCollection { all = builder.products } };
            Store = store;
            listener.OnInitialized(store, new Extensions());
        }

        class Extensions : IExtensionProvider { }

        class StoreController : IStoreController
        {
            internal IStoreListener listener;
            public ProductCollection products { get; internal set; }

            /// <summary>Nothing is paid here, so the purchase fails.</summary>
            public void InitiatePurchase(Product product)
            {
                Debug.Log("Store: purchase of " + product.definition.id + " refused, unpaid");
                listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
            }
        }
    }
}
