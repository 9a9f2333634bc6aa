// Stand-in for Unity IAP (UnityEngine.Purchasing): a store that answers unpaid. Every answer comes a
// frame later: a purchase fails, a restore restores nothing (false), prices are empty. Only a test's
// own call to StandIn.Store may approve a purchase or a restore, or give prices; nothing else grants one.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;

namespace StandIn
{
    public static class Store
    {
        static bool s_ApproveAll;
        static HashSet<string> s_Approved = new HashSet<string>();
        static bool s_RestoreApproved;
        static List<string> s_Restored = new List<string>();
        static Dictionary<string, string> s_Prices = new Dictionary<string, string>();

        /// <summary>False: purchases and restores get no answer at all (the store stays silent).</summary>
        public static bool Answers = true;

        /// <summary>From now on, purchases of these products (of every product when none is given) succeed.</summary>
        public static void ApprovePurchases(params string[] productIds)
        {
            if (productIds == null || productIds.Length == 0) { s_ApproveAll = true; }
            else { s_Approved.UnionWith(productIds); }
        }
        /// <summary>From now on, a restore succeeds (true) and restores these products (ProcessPurchase each).</summary>
        public static void ApproveRestore(params string[] productIds)
        {
            s_RestoreApproved = true;
            if (productIds != null) { s_Restored.AddRange(productIds); }
        }
        /// <summary>The localized price the store gives for the product when it initializes.</summary>
        public static void SetPrice(string productId, string price) { s_Prices[productId] = price; }

        internal static bool Approved(string productId) { return s_ApproveAll || s_Approved.Contains(productId); }
        internal static bool RestoreApproved { get { return s_RestoreApproved; } }
        internal static List<string> Restored { get { return s_Restored; } }
        internal static string Price(string productId) { string p; return s_Prices.TryGetValue(productId, out p) ? p : ""; }

        internal static void Reset()
        {
            s_ApproveAll = false; s_Approved.Clear();
            s_RestoreApproved = false; s_Restored.Clear();
            s_Prices.Clear();
            Answers = true;
        }
    }
}

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable, Subscription }
    public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }
    public enum PurchaseFailureReason { PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid, UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown }
    public enum PurchaseProcessingResult { Complete, Pending }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
    }
    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(string productId);
    }
    public interface IStoreExtension { }
    public interface IExtensionProvider { T GetExtension<T>() where T : IStoreExtension; }
    public interface IAppleExtensions : IStoreExtension { void RestoreTransactions(Action<bool> callback); }

    public class ProductDefinition
    {
        public string id { get; private set; }
        public ProductType type { get; private set; }
        public ProductDefinition(string id, ProductType type) { this.id = id; this.type = type; }
    }
    public class ProductMetadata
    {
        public string localizedPriceString { get; private set; }
        public ProductMetadata(string localizedPriceString) { this.localizedPriceString = localizedPriceString; }
    }
    public class Product
    {
        public ProductDefinition definition { get; private set; }
        public ProductMetadata metadata { get; private set; }
        public Product(ProductDefinition definition, ProductMetadata metadata) { this.definition = definition; this.metadata = metadata; }
    }
    public class ProductCollection
    {
        public Product[] all { get; private set; }
        public ProductCollection(Product[] all) { this.all = all; }
        public Product WithID(string id) { return Array.Find(all, p => p.definition.id == id); }
    }
    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; private set; }
        public PurchaseEventArgs(Product purchasedProduct) { this.purchasedProduct = purchasedProduct; }
    }

    public class StandardPurchasingModule
    {
        static readonly StandardPurchasingModule s_Instance = new StandardPurchasingModule();
        public static StandardPurchasingModule Instance() { return s_Instance; }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> m_Products = new List<ProductDefinition>();
        public static ConfigurationBuilder Instance(StandardPurchasingModule module) { return new ConfigurationBuilder(); }
        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            m_Products.RemoveAll(p => p.id == id);
            m_Products.Add(new ProductDefinition(id, type));
            return this;
        }
    }

    public static class UnityPurchasing
    {
        /// <summary>A frame later: OnInitialized with the builder's products at the prices StandIn.Store gives ("" by default).</summary>
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            List<ProductDefinition> definitions = new List<ProductDefinition>(builder.m_Products);
            Engine.Later(() =>
            {
                Product[] all = definitions.ConvertAll(d => new Product(d, new ProductMetadata(StandIn.Store.Price(d.id)))).ToArray();
                StoreController controller = new StoreController(listener, new ProductCollection(all));
                listener.OnInitialized(controller, controller);
            });
        }
    }

    /// <summary>The initialized store: controller and extension provider (with the Apple extension) in one.</summary>
    class StoreController : IStoreController, IExtensionProvider, IAppleExtensions
    {
        readonly IStoreListener m_Listener;
        public ProductCollection products { get; private set; }

        public StoreController(IStoreListener listener, ProductCollection products) { m_Listener = listener; this.products = products; }

        /// <summary>A frame later: OnPurchaseFailed, or ProcessPurchase when a test approved this product; nothing when the store does not answer.</summary>
        public void InitiatePurchase(string productId)
        {
            if (!StandIn.Store.Answers) { return; }
            Product product = products.WithID(productId);
            bool known = product != null;
            if (!known) { product = new Product(new ProductDefinition(productId, ProductType.Consumable), new ProductMetadata("")); }
            bool paid = known && StandIn.Store.Approved(productId);
            Engine.Later(() =>
            {
                if (paid) { m_Listener.ProcessPurchase(new PurchaseEventArgs(product)); }
                else { m_Listener.OnPurchaseFailed(product, known ? PurchaseFailureReason.PaymentDeclined : PurchaseFailureReason.ProductUnavailable); }
            });
        }

        public T GetExtension<T>() where T : IStoreExtension { return this is T t ? t : default(T); }

        /// <summary>A frame later: callback(false); when a test approved the restore, ProcessPurchase for each restored product, then callback(true).</summary>
        public void RestoreTransactions(Action<bool> callback)
        {
            if (!StandIn.Store.Answers) { return; }
            bool ok = StandIn.Store.RestoreApproved;
            List<Product> restored = new List<Product>();
            if (ok) { foreach (string id in StandIn.Store.Restored) { Product p = products.WithID(id); if (p != null) { restored.Add(p); } } }
            Engine.Later(() =>
            {
                foreach (Product p in restored) { m_Listener.ProcessPurchase(new PurchaseEventArgs(p)); }
                if (callback != null) { callback(ok); }
            });
        }
    }
}
