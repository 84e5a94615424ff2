// Stand-in for Unity In-App Purchasing (UnityPurchasing, ConfigurationBuilder, StandardPurchasingModule) and for the app
// store behind it: a billing service is not rebuilt, so this one answers as a device with no store account. Initialising
// lists the products the game defined, none owned; a purchase ends in OnPurchaseFailed (PurchasingUnavailable); restores
// find nothing. Answers come at the end of a later frame, as a store's would. Only a test's own call
// (StandInStore.Approve) makes the next purchase of a product go through to ProcessPurchase with a receipt; the store
// keeps a record of the receipts it issued, which the receipt validator (Security.cs) checks.

namespace UnityEngine.Purchasing
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Newtonsoft.Json.Linq;
    using UnityEngine.Purchasing.Extension;

    public class StandardPurchasingModule : IPurchasingModule
    {
        static readonly StandardPurchasingModule instance = new StandardPurchasingModule();

        public static StandardPurchasingModule Instance() => instance;

        public AppStore appStore => Application.platform switch
        {
            RuntimePlatform.Android => AppStore.GooglePlay,
            RuntimePlatform.IPhonePlayer => AppStore.AppleAppStore,
            RuntimePlatform.OSXPlayer => AppStore.MacAppStore,
            _ => AppStore.NotSpecified
        };
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> products = new List<ProductDefinition>();

        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest) => new ConfigurationBuilder();

        public ConfigurationBuilder AddProduct(string id, ProductType type) => AddProduct(id, type, null);

        public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
        {
            string storeSpecificId = storeIDs?.For(StandardPurchasingModule.Instance().appStore.ToString()) ?? id;
            products.RemoveAll(p => p.id == id);
            products.Add(new ProductDefinition(id, storeSpecificId, type));
            return this;
        }
    }

    public static class UnityPurchasing
    {
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder) => StandInStore.Open(listener, builder);
    }

    internal sealed class StandInStore : IStoreController, IExtensionProvider, IAppleExtensions, IGooglePlayStoreExtensions
    {
        const string NoAccount = "No store account on this device";
        internal const string Name = "StandIn";

        static readonly HashSet<string> approved = new HashSet<string>();
        static readonly Dictionary<string, string> issued = new Dictionary<string, string>();   // transaction id -> receipt
        static int transactions;

        readonly IStoreListener listener;
        bool purchasing;

        StandInStore(IStoreListener listener, IEnumerable<ProductDefinition> definitions)
        {
            this.listener = listener;
            products = new ProductCollection(definitions.Select(d => new Product(d)));
        }

        public ProductCollection products { get; }

        // For tests: the next purchase of this product is paid, as if a player had paid it in the store.
        internal static void Approve(string productId) => approved.Add(productId);

        // Whether this store issued this receipt for a paid purchase.
        internal static bool Issued(string transactionId, string receipt) =>
            transactionId != null && issued.TryGetValue(transactionId, out string own) && own == receipt;

        internal static void Open(IStoreListener listener, ConfigurationBuilder builder)
        {
            var store = new StandInStore(listener, builder.products);
            Later(() =>
            {
                if (builder.products.Count == 0) listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable, "No product returned from the store");
                else listener.OnInitialized(store, store);
            });
        }

        static void Later(Action answer) => DeviceAnswer.Later(answer);

        public void InitiatePurchase(Product product)
        {
            if (product == null) return;
            Product own = products.WithID(product.definition.id);
            if (own == null) Later(() => Fail(product, PurchaseFailureReason.ProductUnavailable, "Unknown product"));
            else if (purchasing) Later(() => Fail(own, PurchaseFailureReason.ExistingPurchasePending, "A purchase is in progress"));
            else
            {
                purchasing = true;
                bool paid = approved.Remove(own.definition.id);
                Later(() =>
                {
                    purchasing = false;
                    if (!paid) { Fail(own, PurchaseFailureReason.PurchasingUnavailable, NoAccount); return; }
                    own.transactionID = "StandIn." + ++transactions;
                    own.receipt = new JObject { ["Store"] = Name, ["TransactionID"] = own.transactionID, ["Payload"] = own.definition.storeSpecificId }.ToString();
                    issued[own.transactionID] = own.receipt;
                    listener.ProcessPurchase(new PurchaseEventArgs(own));
                });
            }
        }

        void Fail(Product product, PurchaseFailureReason reason, string message)
        {
            if (listener is IDetailedStoreListener detailed)
                detailed.OnPurchaseFailed(product, new PurchaseFailureDescription(product.definition.id, reason, message));
            else listener.OnPurchaseFailed(product, reason);
        }

        public T GetExtension<T>() where T : IStoreExtension => this is T extension ? extension : default;

        public void RefreshAppReceipt(Action<string> successCallback, Action<string> errorCallback) => Later(() => errorCallback?.Invoke(NoAccount));
        public void RestoreTransactions(Action<bool, string> callback) => Later(() => callback?.Invoke(false, NoAccount));
        public void RestoreTransactions(Action<bool> callback) => Later(() => callback?.Invoke(false));
    }
}
