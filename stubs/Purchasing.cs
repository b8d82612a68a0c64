// Stand-in for Unity's in-app purchasing (UnityEngine.Purchasing), a billing service that is not
// rebuilt. It answers unpaid: every purchase fails and no product has a receipt. Only a test's own call
// of UnityPurchasing.CompletePurchaseByTest makes a purchase go through, with a Google Play style receipt.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text.Json;
using UnityEngine.Purchasing.Extension;

namespace UnityEngine.Purchasing.Extension
{
    public interface IStoreCallback { }

    public interface IStore
    {
        void Initialize(IStoreCallback callback);
        void RetrieveProducts(ReadOnlyCollection<ProductDefinition> products);
        void Purchase(ProductDefinition product, string developerPayload);
        void FinishTransaction(ProductDefinition product, string transactionId);
    }

    public interface IPurchasingModule { }
}

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, Subscription }
    public enum PurchaseProcessingResult { Complete }
    public enum PurchaseFailureReason { PaymentDeclined }
    public enum InitializationFailureReason { PurchasingUnavailable }

    public interface IExtensionProvider { T GetExtension<T>(); }
    public interface IAppleExtensions { void RestoreTransactions(Action<bool> callback); }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
    }

    public class ProductDefinition
    {
        public string id { get; internal set; }
        public string storeSpecificId { get; internal set; }
        public ProductType type { get; internal set; }
    }

    public class ProductMetadata
    {
        public string localizedPriceString { get; internal set; }
    }

    public class Product
    {
        public ProductDefinition definition { get; internal set; }
        public ProductMetadata metadata { get; internal set; }
        /// <summary>
        /// Always true here; in Unity IAP it depends on what the store reported for the product.
        /// </summary>
        public bool availableToPurchase => true;
        public string receipt { get; internal set; }
        public bool hasReceipt => !string.IsNullOrEmpty(receipt);
    }

    public class ProductCollection
    {
        internal readonly List<Product> list = new List<Product>();
        public Product[] all => list.ToArray();
        public Product WithID(string id) => list.FirstOrDefault(p => p.definition.id == id);
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; internal set; }
    }

    /// <summary>Store ids per store name, filled by a collection initializer.</summary>
    public class IDs : IEnumerable
    {
        internal readonly Dictionary<string, string> ids = new Dictionary<string, string>();
        public void Add(string id, string store) => ids[store] = id;
        public IEnumerator GetEnumerator() => ids.GetEnumerator();
    }

    public class StandardPurchasingModule : IPurchasingModule
    {
        public static StandardPurchasingModule Instance() => new StandardPurchasingModule();
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> definitions = new List<ProductDefinition>();
        /// <summary>
        /// The module is ignored here; Unity IAP configures the builder from it.
        /// </summary>
        public static ConfigurationBuilder Instance(IPurchasingModule module) => new ConfigurationBuilder();

        public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
        {
            // The GooglePlay id is taken here whatever the platform; Unity IAP picks the id of the
            // store in use and falls back to the product id.
            string storeId = storeIDs.ids.TryGetValue("GooglePlay", out var s) ? s : id;
            definitions.Add(new ProductDefinition { id = id, storeSpecificId = storeId, type = type });
            return this;
        }
    }

    public static class UnityPurchasing
    {
        /// <summary>
        /// Prices come from this fixed list by product position; Unity IAP gets localized prices
        /// from the store.
        /// </summary>
        static readonly string[] prices = { "$0.99", "$1.99", "$2.99", "$3.99", "$4.99" };
        static readonly HashSet<string> paidByTest = new HashSet<string>();
        static Store store;

        class Store : IStoreController, IExtensionProvider, IAppleExtensions
        {
            public IStoreListener listener;
            public ProductCollection products { get; } = new ProductCollection();

            public void InitiatePurchase(Product product)
            {
                Debug.Log("Store: " + product.definition.id + " is not paid for; the purchase fails");
                Engine.Later(() => listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined));
            }

            public T GetExtension<T>() => (T)(object)this;
            /// <summary>
            /// Answers false at once here; on Apple the restore answers later with whether it
            /// succeeded.
            /// </summary>
            public void RestoreTransactions(Action<bool> callback) => callback(false);
        }

        /// <summary>Answers the listener on the next frame with the configured products.</summary>
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var created = new Store { listener = listener };
            for (int i = 0; i < builder.definitions.Count; i++)
            {
                var d = builder.definitions[i];
                created.products.list.Add(new Product
                {
                    definition = d,
                    metadata = new ProductMetadata { localizedPriceString = prices[i % prices.Length] },
                    receipt = paidByTest.Contains(d.id) ? Receipt(d) : null,
                });
            }
            store = created;
            Engine.Later(() => listener.OnInitialized(created, created));
        }

        static string Receipt(ProductDefinition d)
        {
            string orderId = "GPA.0000-" + Math.Abs(d.id.GetHashCode());
            string json = JsonSerializer.Serialize(new Dictionary<string, object>
            {
                ["orderId"] = orderId, ["packageName"] = Application.identifier, ["productId"] = d.storeSpecificId,
                ["purchaseTime"] = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(), ["purchaseState"] = 0,
                ["purchaseToken"] = "token", ["autoRenewing"] = d.type == ProductType.Subscription,
            });
            string payload = JsonSerializer.Serialize(new Dictionary<string, string> { ["json"] = json, ["signature"] = "" });
            return JsonSerializer.Serialize(new Dictionary<string, string> { ["Store"] = "GooglePlay", ["TransactionID"] = orderId, ["Payload"] = payload });
        }

        /// <summary>For tests only: the product is paid for; the store, once initialized, processes the purchase.</summary>
        public static void CompletePurchaseByTest(string productId)
        {
            paidByTest.Add(productId);
            var product = store?.products.WithID(productId);
            if (product == null) return;
            product.receipt = Receipt(product.definition);
            // The returned result is ignored here; Unity IAP finishes the transaction on Complete
            // and keeps it open on Pending.
            store.listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
        }

        /// <summary>For tests only: forgets what earlier tests paid for and their store.</summary>
        public static void ResetByTest()
        {
            paidByTest.Clear();
            store = null;
        }
    }
}
