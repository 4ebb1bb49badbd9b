// Stand-in for Unity IAP (UnityEngine.Purchasing): a store that knows the configured products and declines every payment unless a test sets StoreTestMode.Pays.
using System;
using System.Collections.Generic;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable, Subscription }
    public enum PurchaseProcessingResult { Complete, Pending }
    public enum PurchaseFailureReason { PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid, UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown }
    public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }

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

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            definitions.Add(new ProductDefinition(id, type));
            return this;
        }
    }

    public class ProductDefinition
    {
        public readonly string id;
        public readonly string storeSpecificId;
        public readonly ProductType type;
        public ProductDefinition(string id, ProductType type) { this.id = id; storeSpecificId = id; this.type = type; }
    }

    // The stand-in store has no price list, so the metadata stays empty.
    public class ProductMetadata
    {
        public string localizedPriceString = "";
    }

    public class Product
    {
        public ProductDefinition definition { get; private set; }
        public ProductMetadata metadata { get; private set; }
        public bool availableToPurchase { get { return true; } }
        public string transactionID { get; internal set; }
        public string receipt { get; internal set; }
        public bool hasReceipt { get { return !string.IsNullOrEmpty(receipt); } }
        internal Product(ProductDefinition definition) { this.definition = definition; metadata = new ProductMetadata(); }
    }

    public class ProductCollection
    {
        public Product[] all { get; private set; }
        internal ProductCollection(Product[] all) { this.all = all; }
        public Product WithID(string id) { return Array.Find(all, p => p.definition.id == id); }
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
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
        void InitiatePurchase(string productId);
        void ConfirmPendingPurchase(Product product);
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
                if (store.products.all.Length == 0) listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
                else listener.OnInitialized(store, store);
            });
        }
    }

    class Store : IStoreController, IExtensionProvider
    {
        static readonly JsonSerializerOptions relaxed = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
        readonly IStoreListener listener;
        readonly HashSet<Product> pending = new HashSet<Product>();
        public ProductCollection products { get; private set; }

        public Store(IStoreListener listener, Product[] all) { this.listener = listener; products = new ProductCollection(all); }

        public void InitiatePurchase(string productId) { InitiatePurchase(products.WithID(productId)); }

        public void InitiatePurchase(Product product)
        {
            if (product == null || Array.IndexOf(products.all, product) < 0) { Fail(product, PurchaseFailureReason.ProductUnavailable); return; }
            if (pending.Contains(product)) { Fail(product, PurchaseFailureReason.ExistingPurchasePending); return; }
            if (!StoreTestMode.Pays) { Fail(product, PurchaseFailureReason.PaymentDeclined); return; }
            Debug.Log("Store: purchase of " + product.definition.id + " paid");
            EngineHost.Post(() =>
            {
                product.transactionID = Guid.NewGuid().ToString("N");
                string purchase = JsonSerializer.Serialize(new
                {
                    orderId = "GPA." + product.transactionID,
                    productId = product.definition.storeSpecificId,
                    purchaseTime = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(),
                    purchaseState = 0,
                    purchaseToken = product.transactionID
                }, relaxed);
                // Nothing signs it here: the signature stays empty.
                string payload = JsonSerializer.Serialize(new { json = purchase, signature = "" }, relaxed);
                product.receipt = JsonSerializer.Serialize(new { Store = "GooglePlay", TransactionID = product.transactionID, Payload = payload }, relaxed);
                if (listener.ProcessPurchase(new PurchaseEventArgs(product)) == PurchaseProcessingResult.Pending) pending.Add(product);
            });
        }

        public void ConfirmPendingPurchase(Product product) { pending.Remove(product); }

        void Fail(Product product, PurchaseFailureReason reason)
        {
            Debug.Log("Store: purchase of " + (product == null ? "unknown product" : product.definition.id) + " failed: " + reason);
            EngineHost.Post(() => listener.OnPurchaseFailed(product, reason));
        }
    }
}
