// Stand-in for Unity In-App Purchasing (UnityEngine.Purchasing: products, their definitions and metadata, the listener
// interfaces, the reasons, the product catalog file and MiniJson): the data the billing stand-in (StandInStore.cs) hands
// the game. A device with no store account has no price for anything, so the metadata strings are empty.

namespace UnityEngine.Purchasing
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using UnityEngine.Purchasing.Extension;

    public enum ProductType { Consumable, NonConsumable, Subscription }

    public enum AppStore { NotSpecified, GooglePlay, AmazonAppStore, UDP, MacAppStore, AppleAppStore, WinRT, fake }

    public enum PurchaseProcessingResult { Complete, Pending }

    public enum PurchaseFailureReason
    {
        PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid, UserCancelled,
        PaymentDeclined, DuplicateTransaction, Unknown
    }

    public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }

    // The store names that receipts and IDs carry.
    public static class GooglePlay { public const string Name = "GooglePlay"; }
    public static class AppleAppStore { public const string Name = "AppleAppStore"; }
    public static class MacAppStore { public const string Name = "MacAppStore"; }
    public static class AmazonApps { public const string Name = "AmazonAppStore"; }

    // A product's id in each store that names it differently.
    public class IDs : IEnumerable<KeyValuePair<string, string>>
    {
        readonly Dictionary<string, string> byStore = new Dictionary<string, string>();

        public void Add(string id, params string[] stores)
        {
            foreach (string store in stores) byStore[store] = id;
        }

        internal string For(string store) => byStore.TryGetValue(store, out string id) ? id : null;

        public IEnumerator<KeyValuePair<string, string>> GetEnumerator() => byStore.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class ProductDefinition
    {
        public ProductDefinition(string id, string storeSpecificId, ProductType type)
        {
            this.id = id;
            this.storeSpecificId = storeSpecificId;
            this.type = type;
        }

        public string id { get; }
        public string storeSpecificId { get; }
        public ProductType type { get; }
    }

    public class ProductMetadata
    {
        public string localizedPriceString { get; } = "";
        public string localizedTitle { get; } = "";
        public string localizedDescription { get; } = "";
        public string isoCurrencyCode { get; } = "";
        public decimal localizedPrice { get; }
    }

    public class Product
    {
        internal Product(ProductDefinition definition) { this.definition = definition; }

        public ProductDefinition definition { get; }
        public ProductMetadata metadata { get; } = new ProductMetadata();
        /// <summary>
        /// Every product reports that it can be bought, because this stub has no store that could
        /// mark a product unavailable. In Unity, this flag comes from the store's answer during
        /// initialisation.
        /// </summary>
        public bool availableToPurchase => true;
        public bool hasReceipt => receipt != null;
        public string receipt { get; internal set; }
        public string transactionID { get; internal set; }
    }

    public class ProductCollection
    {
        readonly List<Product> products;

        internal ProductCollection(IEnumerable<Product> products) { this.products = products.ToList(); }

        /// <summary>
        /// Only the game's own product id matches here. Unity's ProductCollection also falls back
        /// to the store-specific id, so in this stub a lookup by store-specific id gives null.
        /// </summary>
        public Product WithID(string id) => products.FirstOrDefault(p => p.definition.id == id);
    }

    public class PurchaseEventArgs
    {
        internal PurchaseEventArgs(Product purchasedProduct) { this.purchasedProduct = purchasedProduct; }

        public Product purchasedProduct { get; }
    }

    public interface IStoreExtension { }

    public interface IExtensionProvider
    {
        T GetExtension<T>() where T : IStoreExtension;
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }

    public interface IStoreListener
    {
        void OnInitializeFailed(InitializationFailureReason error);
        void OnInitializeFailed(InitializationFailureReason error, string message);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs purchaseEvent);
        void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
    }

    public interface IDetailedStoreListener : IStoreListener
    {
        void OnPurchaseFailed(Product product, PurchaseFailureDescription failureDescription);
    }

    public interface IAppleExtensions : IStoreExtension
    {
        void RefreshAppReceipt(Action<string> successCallback, Action<string> errorCallback);
        void RestoreTransactions(Action<bool, string> callback);
    }

    public interface IGooglePlayStoreExtensions : IStoreExtension
    {
        void RestoreTransactions(Action<bool> callback);
    }

    // The catalog file (IAPProductCatalog.json) the game ships: {"products":[{"id":..,"type":..,"storeIDs":[{"store":..,"id":..}]}]}.
    public class ProductCatalog
    {
        readonly List<ProductCatalogItem> products = new List<ProductCatalogItem>();

        public ICollection<ProductCatalogItem> allProducts => products;

        public static ProductCatalog FromTextAsset(TextAsset asset)
        {
            var catalog = new ProductCatalog();
            if (asset == null) return catalog;
            JObject json = JObject.Parse(asset.text);
            foreach (JToken item in json["products"] ?? new JArray())
            {
                var entry = new ProductCatalogItem { id = (string)item["id"], type = item["type"]?.ToObject<ProductType>() ?? ProductType.Consumable };
                foreach (JToken storeId in item["storeIDs"] ?? new JArray())
                    entry.storeIDs.Add(new StoreID((string)storeId["store"], (string)storeId["id"]));
                catalog.products.Add(entry);
            }
            return catalog;
        }
    }

    public class ProductCatalogItem
    {
        internal readonly List<StoreID> storeIDs = new List<StoreID>();

        public string id;
        public ProductType type;
        public ICollection<StoreID> allStoreIDs => storeIDs;
    }

    public class StoreID
    {
        public StoreID(string store, string id) { this.store = store; this.id = id; }

        public string store;
        public string id;
    }

    // Receipts are JSON: MiniJson reads them into dictionaries, lists, strings, numbers and bools; null when it can't.
    public static class MiniJson
    {
        public static object JsonDecode(string json)
        {
            if (string.IsNullOrEmpty(json)) return null;
            var reader = new JsonTextReader(new StringReader(json)) { DateParseHandling = DateParseHandling.None };
            try { return Plain(JToken.ReadFrom(reader)); }
            catch (JsonException) { return null; }
        }

        static object Plain(JToken token) => token switch
        {
            JObject o => o.Properties().ToDictionary(p => p.Name, p => Plain(p.Value)),
            JArray a => a.Select(Plain).ToList(),
            JValue v => v.Value,
            _ => null
        };
    }
}

namespace UnityEngine.Purchasing.Extension
{
    public interface IPurchasingModule { }

    public class PurchaseFailureDescription
    {
        public PurchaseFailureDescription(string productId, PurchaseFailureReason reason, string message)
        {
            this.productId = productId;
            this.reason = reason;
            this.message = message;
        }

        public string productId { get; }
        public PurchaseFailureReason reason { get; }
        public string message { get; }
    }
}
