// Stand-in for the in-app purchase package (UnityEngine.Purchasing): only the members the game calls.
// The store answers unpaid: every purchase the game starts fails with PaymentDeclined. Only a test's
// own call to StoreController.CompletePurchase makes one succeed.
using System;
using System.Collections.Generic;
using UnityEngine.Purchasing.Extension;

namespace UnityEngine.Purchasing.Extension
{
    public interface IPurchasingModule { }
}

namespace UnityEngine.Purchasing
{
    public enum PurchaseProcessingResult { Complete, Pending }
    public enum PurchaseFailureReason { PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid, UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown }
    public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }
    public enum ProductType { Consumable, NonConsumable, Subscription }

    public class ProductDefinition
    {
        string m_strID;
        ProductType m_type;

        public ProductDefinition(string a_strID, ProductType a_type) { m_strID = a_strID; m_type = a_type; }

        public string id => m_strID;
        public string storeSpecificId => m_strID;
        public ProductType type => m_type;
    }

    public class Product
    {
        ProductDefinition m_definition;
        internal string m_strTransactionID;
        internal string m_strReceipt;

        internal Product(ProductDefinition a_definition) { m_definition = a_definition; }

        public ProductDefinition definition => m_definition;
        /// <summary>
        /// Always true; in Unity this depends on the store's product data.
        /// </summary>
        public bool availableToPurchase => true;
        public string transactionID => m_strTransactionID;
        public string receipt => m_strReceipt;
    }

    public class ProductCollection
    {
        List<Product> m_listProducts = new List<Product>();

        internal ProductCollection(IEnumerable<ProductDefinition> a_definitions)
        {
            foreach (ProductDefinition def in a_definitions)
            {
                m_listProducts.Add(new Product(def));
            }
        }

        // Null when unknown.
        public Product WithID(string a_strID) => m_listProducts.Find(p => p.definition.id == a_strID);
    }

    public class PurchaseEventArgs
    {
        Product m_product;

        public PurchaseEventArgs(Product a_product) { m_product = a_product; }

        public Product purchasedProduct => m_product;
    }

    public class StandardPurchasingModule : IPurchasingModule
    {
        public static StandardPurchasingModule Instance() => new StandardPurchasingModule();
    }

    public class ConfigurationBuilder
    {
        List<ProductDefinition> m_listProducts = new List<ProductDefinition>();

        public static ConfigurationBuilder Instance(IPurchasingModule a_module) => new ConfigurationBuilder();

        public List<ProductDefinition> products => m_listProducts;

        // A second definition with the same id is ignored.
        public ConfigurationBuilder AddProducts(IEnumerable<ProductDefinition> a_products)
        {
            foreach (ProductDefinition def in a_products)
            {
                if (!m_listProducts.Exists(p => p.id == def.id))
                {
                    m_listProducts.Add(def);
                }
            }
            return this;
        }
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController a_controller, IExtensionProvider a_extensions);
        void OnInitializeFailed(InitializationFailureReason a_error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs a_args);
        void OnPurchaseFailed(Product a_product, PurchaseFailureReason a_reason);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product a_product);
        void ConfirmPendingPurchase(Product a_product);
    }

    public interface IStoreExtension { }

    public interface IAppleExtensions : IStoreExtension
    {
        void RestoreTransactions(Action<bool> a_callback);
        string GetTransactionReceiptForProduct(Product a_product);
    }

    public interface IExtensionProvider
    {
        T GetExtension<T>() where T : IStoreExtension;
    }

    public class StoreController : IStoreController
    {
        IStoreListener m_listener;
        ProductCollection m_products;

        internal StoreController(IStoreListener a_listener, IEnumerable<ProductDefinition> a_definitions)
        {
            m_listener = a_listener;
            m_products = new ProductCollection(a_definitions);
        }

        public ProductCollection products => m_products;

        public void InitiatePurchase(Product a_product) => m_listener.OnPurchaseFailed(a_product, PurchaseFailureReason.PaymentDeclined);

        /// <summary>
        /// Does nothing, whereas Unity finishes the pending transaction with the store.
        /// </summary>
        public void ConfirmPendingPurchase(Product a_product) { }

        // For tests only: the store reports a paid purchase of the product to the listener.
        public PurchaseProcessingResult CompletePurchase(string a_strProductID, string a_strTransactionID, string a_strReceipt)
        {
            Product product = m_products.WithID(a_strProductID) ?? throw new ArgumentException("unknown product " + a_strProductID);
            product.m_strTransactionID = a_strTransactionID;
            product.m_strReceipt = a_strReceipt;
            return m_listener.ProcessPurchase(new PurchaseEventArgs(product));
        }
    }

    class StoreExtensions : IExtensionProvider, IAppleExtensions
    {
        public T GetExtension<T>() where T : IStoreExtension => this is T ext ? ext : default;
        /// <summary>
        /// Always reports failure and replays no purchase, while Unity's restore sends each
        /// restored item through ProcessPurchase.
        /// </summary>
        public void RestoreTransactions(Action<bool> a_callback) => a_callback(false);
        public string GetTransactionReceiptForProduct(Product a_product) => a_product.receipt;
    }

    public static class UnityPurchasing
    {
        static StoreController ms_storeController;

        // The controller made by the last Initialize.
        public static StoreController storeController => ms_storeController;

        /// <summary>
        /// OnInitialized runs before Initialize returns; in Unity it comes later, once the store
        /// answers.
        /// </summary>
        public static void Initialize(IStoreListener a_listener, ConfigurationBuilder a_builder)
        {
            ms_storeController = new StoreController(a_listener, a_builder.products);
            a_listener.OnInitialized(ms_storeController, new StoreExtensions());
        }
    }
}
