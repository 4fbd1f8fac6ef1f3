// A plain stand-in for the Myket in-app billing plugin. It answers unpaid: purchaseProduct raises
// purchaseFailedEvent, unless a test has marked that product paid through MarkPaid, which only the tests
// project sees. No start, setting or example can mark anything paid.
using System;
using System.Collections.Generic;

namespace MyketPlugin
{
    public class MyketPurchase
    {
        internal MyketPurchase(string productId)
        {
            ProductId = productId;
            OriginalJson = "{\"productId\":\"" + productId + "\"}";
        }

        public string ProductId { get; }
        public string OriginalJson { get; }
    }

    public static class IABEventManager
    {
        public static event Action billingSupportedEvent;
        public static event Action<string> billingNotSupportedEvent;
        public static event Action<MyketPurchase> purchaseSucceededEvent;
        public static event Action<string> purchaseFailedEvent;
        public static event Action<MyketPurchase> consumePurchaseSucceededEvent;
        public static event Action<string> consumePurchaseFailedEvent;

        internal static void BillingSupported() => billingSupportedEvent?.Invoke();
        internal static void PurchaseSucceeded(MyketPurchase purchase) => purchaseSucceededEvent?.Invoke(purchase);
        internal static void PurchaseFailed(string error) => purchaseFailedEvent?.Invoke(error);
        internal static void ConsumeSucceeded(MyketPurchase purchase) => consumePurchaseSucceededEvent?.Invoke(purchase);
        internal static void ConsumeFailed(string error) => consumePurchaseFailedEvent?.Invoke(error);
    }

    public static class MyketIAB
    {
        private static readonly HashSet<string> paid = new HashSet<string>();
        private static readonly HashSet<string> bought = new HashSet<string>();

        /// <summary>For tests only: the next purchase of this product is paid.</summary>
        internal static void MarkPaid(string productId) => paid.Add(productId);

        public static void init(string publicKey) => IABEventManager.BillingSupported();

        // Nothing is bound to a store here, so there is nothing to release.
        public static void unbindService() { }

        public static void purchaseProduct(string productId)
        {
            if (!paid.Remove(productId))
            {
                IABEventManager.PurchaseFailed("not paid: " + productId);
                return;
            }
            bought.Add(productId);
            IABEventManager.PurchaseSucceeded(new MyketPurchase(productId));
        }

        public static void consumeProduct(string productId)
        {
            if (bought.Remove(productId))
                IABEventManager.ConsumeSucceeded(new MyketPurchase(productId));
            else
                IABEventManager.ConsumeFailed("not bought: " + productId);
        }
    }
}
