// Stand-in for Unity IAP (UnityEngine.Purchasing) and the app store behind it, a billing service:
// it knows the products of its catalog (a JSON file of product ids to localized prices, at
// catalogPath) and answers every purchase unpaid (PaymentDeclined). Only a test may have the next
// purchase paid, through PayNextPurchase.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable }
    public enum InitializationFailureReason { NoProductsAvailable }
    public enum PurchaseFailureReason { PaymentDeclined }
    public enum PurchaseProcessingResult { Complete }

    public class ProductDefinition
    {
        public string id;
    }

    public class ProductMetadata
    {
        public string localizedPriceString;
    }

    public class Product
    {
        public ProductDefinition definition;
        public ProductMetadata metadata = new ProductMetadata();
        public bool availableToPurchase;
    }

    public class ProductCollection
    {
        internal readonly List<Product> all = new List<Product>();

        public Product WithID(string id) => all.Find(p => p.definition.id == id);
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct;
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }

    public interface IExtensionProvider { }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
    }

    public interface IPurchasingModule { }

    public class StandardPurchasingModule : IPurchasingModule
    {
        public static StandardPurchasingModule Instance() => new StandardPurchasingModule();
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> definitions = new List<ProductDefinition>();

        public static ConfigurationBuilder Instance(IPurchasingModule module) => new ConfigurationBuilder();

        /// <summary>
        /// The product type is dropped and the definition keeps only the id, whereas Unity IAP
        /// keeps the type in each ProductDefinition.
        /// </summary>
        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            definitions.Add(new ProductDefinition { id = id });
            return this;
        }
    }

    public static class UnityPurchasing
    {
        public static string catalogPath = Path.Combine(AppContext.BaseDirectory, "store-catalog.json");
        static bool payNext;

        /// <summary>For a test: the next purchase is paid.</summary>
        public static void PayNextPurchase() => payNext = true;

        /// <summary>Connects to the store: the products it sells (those of the catalog) are made known to the listener.</summary>
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            // The listener is answered before Initialize returns, whereas Unity IAP answers later,
            // once the store has replied.
            var store = new Store(listener);
            if (File.Exists(catalogPath))
            {
                using var doc = JsonDocument.Parse(File.ReadAllText(catalogPath));
                foreach (var definition in builder.definitions)
                {
                    if (doc.RootElement.TryGetProperty(definition.id, out var price))
                    {
                        store.products.all.Add(new Product { definition = definition, metadata = { localizedPriceString = price.GetString() }, availableToPurchase = true });
                    }
                }
            }
            if (store.products.all.Count == 0) listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
            else listener.OnInitialized(store, store);
        }

        class Store : IStoreController, IExtensionProvider
        {
            readonly IStoreListener listener;
            public ProductCollection products { get; } = new ProductCollection();

            public Store(IStoreListener listener) { this.listener = listener; }

            public void InitiatePurchase(Product product)
            {
                // The listener is answered before InitiatePurchase returns, whereas Unity IAP
                // answers only after the store has handled the payment.
                if (!payNext)
                {
                    listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                    return;
                }
                payNext = false;
                listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
            }
        }
    }
}
