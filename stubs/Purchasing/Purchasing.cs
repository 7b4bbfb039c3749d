// Stand-in for Unity IAP (UnityEngine.Purchasing), billing stand-in: the store answers unpaid (no product has a receipt); only a test's own call to StandInStore.MarkOwned completes a purchase.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable, Subscription }
    public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }
    public enum PurchaseFailureReason { PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid, UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown }
    public enum PurchaseProcessingResult { Complete, Pending }

    public interface IPurchasingModule { }
    public interface IExtensionProvider { }

    public interface IStoreController
    {
        ProductCollection products { get; }
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
    }

    public class Product
    {
        internal Product(string id) { this.id = id; }
        internal readonly string id;
        public bool hasReceipt { get; internal set; }
    }

    public class ProductCollection
    {
        internal readonly Dictionary<string, Product> byId = new Dictionary<string, Product>();

        // Null for a product that the configuration did not add.
        public Product WithID(string id) => byId.TryGetValue(id, out var p) ? p : null;
    }

    public class PurchaseEventArgs
    {
        internal PurchaseEventArgs(Product product) { }
    }

    public class StandardPurchasingModule : IPurchasingModule
    {
        public static StandardPurchasingModule Instance() => new StandardPurchasingModule();
    }

    public class ConfigurationBuilder
    {
        internal readonly List<string> ids = new List<string>();

        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest) => new ConfigurationBuilder();

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            ids.Add(id);
            return this;
        }
    }

    public static class UnityPurchasing
    {
        // Initializes at once: every configured product, none with a receipt.
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var store = new StandInStore.Controller();
            foreach (var id in builder.ids) store.products.byId[id] = new Product(id);
            StandInStore.listener = listener;
            StandInStore.store = store;
            listener.OnInitialized(store, null);
        }
    }

    // Not part of Unity IAP: the one way to own a product here, for tests.
    public static class StandInStore
    {
        internal static IStoreListener listener;
        internal static Controller store;

        static StandInStore() { FrameLoop.Resetting += () => { listener = null; store = null; }; }

        internal class Controller : IStoreController
        {
            public ProductCollection products { get; } = new ProductCollection();
        }

        // Completes a purchase of the product: it gets a receipt and the listener processes it.
        public static void MarkOwned(string id)
        {
            var product = store.products.WithID(id);
            product.hasReceipt = true;
            listener.ProcessPurchase(new PurchaseEventArgs(product));
        }
    }
}
