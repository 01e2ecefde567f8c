// Stand-in for Unity's in-app purchasing (UnityEngine.Purchasing and its Security namespace): a store that
// holds the products it is configured with and answers every purchase unpaid. Nothing here pays.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable }

    public enum InitializationFailureReason { PurchasingUnavailable }

    public enum PurchaseFailureReason { PaymentDeclined }

    public enum PurchaseProcessingResult { Complete }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args);
        void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }

    public interface IExtensionProvider
    {
        T GetExtension<T>();
    }

    public interface IAppleExtensions
    {
        void RestoreTransactions(Action<bool> callback);
    }

    public class ProductDefinition
    {
        public ProductDefinition(string id) { this.id = id; }
        public string id { get; }
        public string storeSpecificId { get { return id; } }
    }

    public class Product
    {
        public Product(string id) { definition = new ProductDefinition(id); }
        public ProductDefinition definition { get; }
        /// <summary>
        /// Always true in this stub; in Unity it depends on the store's product data.
        /// </summary>
        public bool availableToPurchase { get { return true; } }
    }

    public class ProductCollection
    {
        internal readonly List<Product> all = new List<Product>();
        public Product WithID(string id) { return all.Find(p => p.definition.id == id); }
    }

    public class PurchaseEventArgs
    {
        public PurchaseEventArgs(Product purchasedProduct) { this.purchasedProduct = purchasedProduct; }
        public Product purchasedProduct { get; }
    }

    public class StandardPurchasingModule
    {
        public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }
    }

    public class ConfigurationBuilder
    {
        internal readonly ProductCollection products = new ProductCollection();

        public static ConfigurationBuilder Instance(StandardPurchasingModule module) { return new ConfigurationBuilder(); }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            // The product type is dropped in this stub; Unity keeps it on the product's
            // definition.
            products.all.Add(new Product(id));
            return this;
        }
    }

    public static class UnityPurchasing
    {
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            Store store = new Store(listener, builder.products);
            // Reports success at once, before Initialize returns; Unity initializes asynchronously
            // and may call OnInitializeFailed instead.
            listener.OnInitialized(store, store);
        }
    }

    class Store : IStoreController, IExtensionProvider, IAppleExtensions
    {
        readonly IStoreListener listener;

        public Store(IStoreListener listener, ProductCollection products)
        {
            this.listener = listener;
            this.products = products;
        }

        public ProductCollection products { get; }

        public void InitiatePurchase(Product product)
        {
            Debug.Log("Store: no payment for " + product.definition.id);
            listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
        }

        /// <summary>
        /// Returns this store for any extension type, unlike Unity, which returns the platform's
        /// own extension.
        /// </summary>
        public T GetExtension<T>() { return (T)(object)this; }

        // Nothing was paid, so nothing is restored.
        public void RestoreTransactions(Action<bool> callback) { callback(false); }
    }
}

namespace UnityEngine.Purchasing.Security
{
    // Purchaser imports this namespace and calls nothing in it; a namespace needs a type to exist.
    class Unused { }
}
