// Stand-in for Unity IAP (UnityEngine.Purchasing): a billing stand-in. The store answers unpaid:
// a purchase fails as declined, unless a test's own call to MakeStorePay has made it pay.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable, Subscription }

    public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }

    public enum PurchaseProcessingResult { Complete, Pending }

    public enum PurchaseFailureReason { PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid, UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }

    public interface IExtensionProvider { }

    public interface IGooglePlayConfiguration
    {
        void SetPublicKey(string key);
    }

    public class ProductDefinition
    {
        public string id, storeSpecificId;
    }

    public class Product
    {
        public ProductDefinition definition;
        public bool availableToPurchase = true;
        /// <summary>The store keeps what the player owns, so a receipt outlives the scene.</summary>
        public bool hasReceipt => UnityPurchasing.owned.Contains(definition.id);
    }

    public class ProductCollection
    {
        internal readonly List<Product> all = new List<Product>();
        public Product WithID(string id) => all.FirstOrDefault(p => p.definition.id == id);
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct;
    }

    public class StandardPurchasingModule
    {
        public static StandardPurchasingModule Instance() => new StandardPurchasingModule();
    }

    public class ConfigurationBuilder : IGooglePlayConfiguration
    {
        internal readonly ProductCollection products = new ProductCollection();
        internal string publicKey;

        public static ConfigurationBuilder Instance(StandardPurchasingModule module) => new ConfigurationBuilder();

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            products.all.Add(new Product { definition = new ProductDefinition { id = id, storeSpecificId = id } });
            return this;
        }

        public T Configure<T>() where T : class => this as T;

        public void SetPublicKey(string key) => publicKey = key;
    }

    public static class UnityPurchasing
    {
        internal static readonly HashSet<string> owned = new HashSet<string>();
        static bool pays;

        /// <summary>For a test's own call only: from now on the store takes payment.</summary>
        public static void MakeStorePay() => pays = true;

        internal static void Reset() { pays = false; owned.Clear(); }

        /// <summary>
        /// OnInitialized is called at once, inside Initialize, whereas Unity IAP reports
        /// initialization later, asynchronously.
        /// </summary>
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder) =>
            listener.OnInitialized(new Store { listener = listener, products = builder.products }, new Store());

        class Store : IStoreController, IExtensionProvider
        {
            internal IStoreListener listener;
            public ProductCollection products { get; internal set; }

            public void InitiatePurchase(Product product)
            {
                if (!pays) { listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined); return; }
                owned.Add(product.definition.id);
                // The listener's PurchaseProcessingResult is dropped, so Pending acts like
                // Complete, unlike Unity IAP, which holds a pending purchase until it is
                // confirmed.
                listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
            }
        }
    }

    /// <summary>Empty component: nothing in src/ calls it.</summary>
    public class IAPButton : MonoBehaviour { }

    /// <summary>Empty component: nothing in src/ calls it.</summary>
    public class IAPListener : MonoBehaviour { }
}
