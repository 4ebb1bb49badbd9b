// Stand-in for Unity IAP (UnityEngine.Purchasing): a store that knows the configured products and declines every payment unless a test sets StoreTestMode.Pays.
using System;
using System.Collections.Generic;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable }
    public enum PurchaseProcessingResult { Complete, Pending }
    public enum PurchaseFailureReason { ExistingPurchasePending, ProductUnavailable, PaymentDeclined }
    public enum InitializationFailureReason { NoProductsAvailable }

    /// <summary>Test-only switch: while Pays is true a purchase goes through and ProcessPurchase gets a
    /// receipt. False by default; nothing in the game or the host sets it, only a test's own code.</summary>
    public static class StoreTestMode
    {
        public static bool Pays;
    }

    public interface IPurchasingModule { }

    public class StandardPurchasingModule : IPurchasingModule
    {
        static readonly StandardPurchasingModule instance = new StandardPurchasingModule();
        public static StandardPurchasingModule Instance() { return instance; }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> definitions = new List<ProductDefinition>();

        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest) { return new ConfigurationBuilder(); }

        /// <summary>
        /// The product type is dropped here, while Unity keeps it on the product definition.
        /// </summary>
        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            definitions.Add(new ProductDefinition(id));
            return this;
        }
    }

    public class ProductDefinition
    {
        public readonly string id;
        public ProductDefinition(string id) { this.id = id; }
    }

    public class Product
    {
        public ProductDefinition definition { get; private set; }
        public string receipt { get; internal set; }
        internal Product(ProductDefinition definition) { this.definition = definition; }
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; private set; }
        internal PurchaseEventArgs(Product product) { purchasedProduct = product; }
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
    }

    public interface IStoreController
    {
        void InitiatePurchase(string productId);
    }

    public interface IExtensionProvider { }

    public static class UnityPurchasing
    {
        // Answers later through the listener, as the store does.
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            Store store = new Store(listener, builder.definitions.ConvertAll(d => new Product(d)).ToArray());
            EngineHost.Post(() =>
            {
                if (store.products.Length == 0) listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
                else listener.OnInitialized(store, store);
            });
        }
    }

    class Store : IStoreController, IExtensionProvider
    {
        static readonly JsonSerializerOptions relaxed = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
        readonly IStoreListener listener;
        readonly HashSet<Product> pending = new HashSet<Product>();
        public Product[] products { get; private set; }

        public Store(IStoreListener listener, Product[] all) { this.listener = listener; products = all; }

        public void InitiatePurchase(string productId) { InitiatePurchase(Array.Find(products, p => p.definition.id == productId)); }

        public void InitiatePurchase(Product product)
        {
            if (product == null || Array.IndexOf(products, product) < 0) { Fail(product, PurchaseFailureReason.ProductUnavailable); return; }
            if (pending.Contains(product)) { Fail(product, PurchaseFailureReason.ExistingPurchasePending); return; }
            if (!StoreTestMode.Pays) { Fail(product, PurchaseFailureReason.PaymentDeclined); return; }
            Debug.Log("Store: purchase of " + product.definition.id + " paid");
            EngineHost.Post(() =>
            {
                string transactionID = Guid.NewGuid().ToString("N");
                string purchase = JsonSerializer.Serialize(new
                {
                    orderId = "GPA." + transactionID,
                    productId = product.definition.id,
                    purchaseTime = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(),
                    purchaseState = 0,
                    purchaseToken = transactionID
                }, relaxed);
                // Nothing signs it here: the signature stays empty.
                string payload = JsonSerializer.Serialize(new { json = purchase, signature = "" }, relaxed);
                product.receipt = JsonSerializer.Serialize(new { Store = "GooglePlay", TransactionID = transactionID, Payload = payload }, relaxed);
                // A product left Pending stays in the set, so every later purchase of it fails
                // with ExistingPurchasePending; Unity clears it through
                // IStoreController.ConfirmPendingPurchase, which this controller lacks.
                if (listener.ProcessPurchase(new PurchaseEventArgs(product)) == PurchaseProcessingResult.Pending) pending.Add(product);
            });
        }

        void Fail(Product product, PurchaseFailureReason reason)
        {
            Debug.Log("Store: purchase of " + (product == null ? "unknown product" : product.definition.id) + " failed: " + reason);
            EngineHost.Post(() => listener.OnPurchaseFailed(product, reason));
        }
    }
}
