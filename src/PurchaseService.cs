using UnityEngine;
using UnityEngine.Purchasing;
using uFrame.Kernel;

namespace Draterex
{
    /// <summary>
    /// The store: it initializes Unity IAP with the products named in the inspector, answers whether
    /// a product is owned, and tells listeners when a purchase ends.
    /// </summary>
    public class PurchaseService : PurchaseServiceBase, IStoreListener
    {
        /// <summary>
        /// Invoked only when non-null, with true for a completed purchase and false for a failed one.
        /// </summary>
        public PurchaseFinished onPurchaseFinished;

        public delegate void PurchaseFinished(bool success);

        public string[] products = { "gastank" };

        private IStoreController _storeController;

        public override void Setup()
        {
            base.Setup();
            var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
            foreach (var product in products)
                builder.AddProduct(product, ProductType.NonConsumable);
            UnityPurchasing.Initialize(this, builder);
        }

        /// <summary>
        /// True when the product has a receipt; false before the store is ready.
        /// </summary>
        public bool CheckPurchase(string productId)
        {
            if (_storeController == null)
                return false;
            var product = _storeController.products.WithID(productId);
            return product != null && product.hasReceipt;
        }

        public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
        {
            _storeController = controller;
        }

        public void OnInitializeFailed(InitializationFailureReason error)
        {
            Debug.LogError("Store not available: " + error);
        }

        public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
        {
            if (onPurchaseFinished != null)
                onPurchaseFinished(true);
            return PurchaseProcessingResult.Complete;
        }

        public void OnPurchaseFailed(Product product, PurchaseFailureReason reason)
        {
            if (onPurchaseFinished != null)
                onPurchaseFinished(false);
        }
    }
}
