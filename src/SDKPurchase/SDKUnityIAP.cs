/*
 * Connects Unity IAP to the PurchaseManager base. Products from the inspector list and from a JSON
 * product catalog loaded through ResourceManager are all added to one ConfigurationBuilder, and
 * UnityPurchasing.Initialize then reports back through OnInitialized or OnInitializeFailed.
 * Purchase and restore requests run as coroutines that wait on _waitUntil until the controller and
 * extensions are stored. ProcessPurchase checks the receipt locally, logs each step to
 * FlurryStatisticsGame and passes the item id, transaction id and receipt to maotaiYanzhen, while
 * failures are reported through GeiHuaZihao. The isIniting, isInited and isInitFailed flags stop
 * initialization from starting twice and let a waiting purchase report an init failure.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Extension;
using UnityEngine.Purchasing.Security;

namespace SDKPurchase
{
    public class SDKUnityIAP : PurchaseManager<SDKUnityIAP>, IDetailedStoreListener
    {
        /// <summary>
        /// Entries here are added to the builder before the catalog products, and BuyProduct(int)
        /// uses an index into this list.
        /// </summary>
        public List<IAPProduct> products=new List<IAPProduct>();
        protected override string PayWay { get; } = "UnityIAP";
        private IStoreController m_controller;
        private IExtensionProvider m_extensions;
        private IGooglePlayStoreExtensions m_GooglePlayStoreExtensions;

        /// <summary>
        /// isInited becomes true only in OnInitialized, while isIniting is true from the start of
        /// InitPurchase until either init callback clears it.
        /// </summary>
        private bool isInited = false;
        private bool isIniting = false;
        /// <summary>
        /// Set by OnInitializeFailed; while it is set, InitAndPurchase ends without purchasing.
        /// </summary>
        private bool isInitFailed = false;
        /// <summary>
        /// Set by BuyProduct so that an initialization failure during a purchase request is
        /// reported to GeiHuaZihao instead of only being logged; cleared once the attempt resolves.
        /// </summary>
        private bool isFromPurchse = false;

        private Coroutine InitAndRestoreCoroutine;
        private Coroutine initAndPurchaseCoroutine;
        /// <summary>
        /// One cached WaitUntil shared by the purchase and restore coroutines; its condition is
        /// polled each frame until both IAP references are stored.
        /// </summary>
        private WaitUntil _waitUntil = new WaitUntil(() => _isInitSuccess());
        /// <summary>
        /// Looked up by store-specific id in GetSubscriptionInfo; a missing key yields null intro
        /// JSON for SubscriptionManager.
        /// </summary>
        private Dictionary<string, string> introductory_info_dict = new Dictionary<string, string>();

        /// <summary>
        /// When false, Log drops every message.
        /// </summary>
        private bool openLog = false;

        /// <summary>
        /// Static and reads shareInstance because a field initializer such as the one for
        /// _waitUntil cannot refer to instance members.
        /// </summary>
        private static bool _isInitSuccess()
        {
            return shareInstance.m_controller != null && shareInstance.m_extensions != null;
        }

        private void Awake()
        {
            // OnInitInstance also calls InitPurchase, and the guard below turns whichever call
            // comes second into a no-op.
            InitPurchase();
        }

        private void InitPurchase()
        {
            // Prevents a second UnityPurchasing.Initialize while one is pending or already done;
            // after a failure both flags are false, so a later call tries again.
            if (isIniting || isInited)
            {
                return;
            }
                

            isIniting = true;

            var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

            for (int i = 0; i < products.Count; i++)
            {
                builder.AddProduct(products[i].id, products[i].productType);

            }
            // Initialize runs only inside this load callback, so products from both the list and
            // the catalog are registered before the store starts.
            ResourceManager.LoadText("Assets/Src/TxtConfigs/IAPProductCatalog.json", (tex) =>
            {
                ProductCatalog productCatalog = ProductCatalog.FromTextAsset(tex);
                IDs iDs = null;

                foreach (var item in productCatalog.allProducts)
                {

                    // Items that have store-specific IDs get an IDs map so each store sees its own
                    // identifier; for example, an item with two store entries adds two id/store
                    // pairs under the same catalog id.
                    if (item.allStoreIDs.Count > 0)
                    {
                        iDs = new IDs();

                        foreach (var storeId in item.allStoreIDs)
                            iDs.Add(storeId.id, storeId.store);

                        builder.AddProduct(item.id, item.type, iDs);

                    }
                    else
                        builder.AddProduct(item.id, item.type);

                }
                UnityPurchasing.Initialize(this, builder);
            });

        }

        //IStoreListener//IDetailedStoreListener
        public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
        {
            // Purchasing has succeeded initializing. Collect our Purchasing references.
            // Overall Purchasing system, configured with products for this application.
            m_controller = controller;
            // Store specific subsystem, for accessing device-specific store features.
            m_extensions = extensions;

            // The Google Play extension is fetched only on that store; elsewhere the field stays
            // null, and InitAndRestore uses it only under the same check.
            if (StandardPurchasingModule.Instance().appStore == AppStore.GooglePlay)
            {
                m_GooglePlayStoreExtensions = m_extensions.GetExtension<IGooglePlayStoreExtensions>();
            }

            // The flags are set only after the controller and extensions are stored, so
            // _isInitSuccess is already true when isInited is.
            isInited = true;
            isIniting = false;

            // The receipt or error from the refresh is only written to the console.
            extensions.GetExtension<IAppleExtensions>().RefreshAppReceipt(receipt => {
                Console.WriteLine(receipt);
            }, error => {
                Console.WriteLine(error);
            });
        }

        private void OnDeferred(Product item)
        {
            isIniting = false;
            Debug.Log("网络连接不稳====");
            GeiHuaZihao(false, item.definition.id, "erroNetWork", "");
        }



        public void OnInitializeFailed(InitializationFailureReason error, string message)
        {
            // The detailed overload forwards to the reason-only one so the flag handling lives in
            // a single place, then adds the message to the log.
            OnInitializeFailed(error);
            Log("IAPInitializeFailed!!!====message：" + message);
        }

        public void OnInitializeFailed(InitializationFailureReason error)
        {

            isInitFailed = true;
            isIniting = false;

            // Only a failure that a purchase request is waiting on is reported to the game, with
            // code "-200".
            if(isFromPurchse)
            {
                GeiHuaZihao(false, "", "-200", "InitializeFailed");
                isFromPurchse = false ;
            }
                

            Log("IAPInitializeFailed!!!====Reason：" + error);
            
        }

        /// <summary>
        /// Starts initialization if needed, then replaces any running restore coroutine so that
        /// only one is active; goodsType becomes InitAndRestore's product id.
        /// </summary>
        public void IAPDoRestorePurchases(string goodsType,Action<bool, string, string> CallBack)
        {

            InitPurchase();
            
            if (InitAndRestoreCoroutine != null)
            {
                StopCoroutine(InitAndRestoreCoroutine);
            }

            InitAndRestoreCoroutine = StartCoroutine(InitAndRestore(goodsType, CallBack));

        }

        IEnumerator InitAndRestore(string productID, Action<bool, string, string> CallBack)
        {
            if (isInitFailed || !isInited)
            {
                StopCoroutine(InitAndRestoreCoroutine);
                InitAndRestoreCoroutine = null;
            }
            // Suspends until the controller and extensions exist.
            yield return _waitUntil;

            // On Google Play, the restore result arrives in OnRestoreTransactions; the Apple
            // restore call below runs afterwards on every store.
            if (StandardPurchasingModule.Instance().appStore == AppStore.GooglePlay)
            {
                m_GooglePlayStoreExtensions.RestoreTransactions(OnRestoreTransactions);
            }

            var apple = m_extensions.GetExtension<IAppleExtensions>();
            apple.RestoreTransactions((result, msg) => {
                Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
            });
        }

        /// <summary>
        /// Clearing the handle keeps the next IAPDoRestorePurchases from stopping a coroutine that
        /// has already finished.
        /// </summary>
        void OnRestoreTransactions(bool result)
        {
            if (InitAndRestoreCoroutine != null)
            {
                StopCoroutine(InitAndRestoreCoroutine);
                InitAndRestoreCoroutine = null;
            }
        }


        public Product GetProduct(string productID)
        {
            // Returns null for an empty id or before initialization; WithID can also return null
            // for an id the controller does not know.
            if (string.IsNullOrEmpty(productID) || !_isInitSuccess())
                return null;
            
            Log("productID===" + productID);

            return m_controller.products.WithID(productID);
        }
        public void BuyProduct(int index)
        {
            // Buying by index works only on the iPhone and macOS players; on other platforms the
            // call does nothing.
            if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXPlayer)
            {
                BuyProduct(products[index].id);
            }
        }

        public void BuyProduct(string productId)
        {
            FlurryStatisticsGame.PurchaseInfoStep(productId, PurPageIndex.SDKUnityIAPGetReady,true, "");
            // The flag is set before InitPurchase so that an initialization this call starts can
            // report its failure.
            isFromPurchse = true;
            InitPurchase();
            StartCoroutine(InitAndPurchase(productId));
        }

        IEnumerator InitAndPurchase(string productId)
        {
            FlurryStatisticsGame.PurchaseInfoStep(productId, PurPageIndex.SDKUnityIAPBuyProduct, true, "");

            // Continues only when initialization has already succeeded; a request made while init
            // is still running ends here, and a later init failure is reported through
            // isFromPurchse.
            if (isInitFailed || !isInited)
            {
                yield break;
            }

            yield return _waitUntil;
            Product product = GetProduct(productId);

            // An unknown id and an unavailable product are both reported to GeiHuaZihao with code
            // "-200" and a message naming the id.
            if (product == null)
            {
                FlurryStatisticsGame.PurchaseInfoStep(productId, PurPageIndex.SDKUnityIAPBuyProductFinish, false, "productId==null===productId:"+ productId);

                isFromPurchse = false;
                GeiHuaZihao(false, productId, "-200", "productId==null===productId:" + productId);

            }
            else
            {
                if (product.availableToPurchase)
                {
                    FlurryStatisticsGame.PurchaseInfoStep(productId, PurPageIndex.SDKUnityIAPBuyProductFinish, true, "");

                    // The outcome comes later through ProcessPurchase or OnPurchaseFailed.
                    m_controller.InitiatePurchase(product);
                    isFromPurchse = false;

                }
                else
                {
                    FlurryStatisticsGame.PurchaseInfoStep(productId, PurPageIndex.SDKUnityIAPBuyProductFinish, false, "product.availableToPurchase==false===productId:" + productId);

                    isFromPurchse = false;
                    GeiHuaZihao(false, product.definition.id, "-200", "product.availableToPurchase==false===productId:" + productId);

                }
            }
        }

        public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
        {

            string _itemid = args.purchasedProduct.definition.id;

            string _receipt = "";
            string _tid = "";

            // The validator is built from the tangle data and the app's bundle identifier, so
            // receipts from another app fail validation.
            CrossPlatformValidator validator = new CrossPlatformValidator(GooglePlayTangle.Data(), AppleTangle.Data(), Application.identifier);

           // m_s holds the last step that finished, so the failure log shows how far validation
           // got; for example, an exception in Validate leaves "_receipt".
           string m_s = "";
            try
            {
                string receipt = args.purchasedProduct.receipt;
                _receipt = receipt;

                m_s = "_receipt";


                var result =  validator.Validate(receipt);
                m_s = "_products";

                // Only the first validated entry supplies the transaction id.
                _tid = result[0].transactionID;

                m_s = "_tid";

                FlurryStatisticsGame.PurchaseInfoStep(_itemid, PurPageIndex.SDKUnityIAPCheck, true, "");
            }
            catch (Exception e)
            {
                Debug.Log("Invalid receipt, not unlocking content");
                _receipt = "";
                _tid = "";
                FlurryStatisticsGame.PurchaseInfoStep(_itemid, PurPageIndex.SDKUnityIAPCheck, false, m_s + "==="+ e.Message);
            }

            Log("_itemid===" + _itemid);
            // Only the receipt length is logged, not its content.
            Log("_receipt===" + (string.IsNullOrEmpty(_receipt) ? "" : "[" + _receipt.Length + " chars]"));
            Log("_tid===" + _tid);

            maotaiYanzhen(_itemid, _tid, _receipt);

            // Returning Complete tells Unity IAP that the transaction is finished, so it is not
            // delivered again.
            return PurchaseProcessingResult.Complete;
        }

        /// <summary>
        /// Logs the detailed message, then takes the same path as the reason-only overload.
        /// </summary>
        public void OnPurchaseFailed(Product product, PurchaseFailureDescription failureDescription)
        {
            Log("OnPurchaseFailed========" + failureDescription.productId + "===" + failureDescription.message);
            OnPurchaseFailed(product, failureDescription.reason);
        }

        public void OnPurchaseFailed(Product product, PurchaseFailureReason reason)
        {

            Log("reason========" + reason.ToString());
            // The switch only logs; every reason, listed or not, reaches GeiHuaZihao with the
            // reason name as both code and message.
            switch (reason)
            {
                case PurchaseFailureReason.UserCancelled:
                    Log("UserCancell========");
                    break;
                case PurchaseFailureReason.ExistingPurchasePending:
                    Log("ExistingPurchasePending========");
                    break;
                case PurchaseFailureReason.PaymentDeclined:
                    Log("PaymentDeclined========");
                    break;
                case PurchaseFailureReason.ProductUnavailable:
                    Log("ProductUnavailable========");
                    break;
                case PurchaseFailureReason.PurchasingUnavailable:
                    Log("PurchasingUnavailable========");
                    break;

                case PurchaseFailureReason.DuplicateTransaction:
                    Log("DuplicateTransaction========");
                    break;
                case PurchaseFailureReason.SignatureInvalid:
                    Log("SignatureInvalid========");
                    break;
                case PurchaseFailureReason.Unknown:
                    Log("Unknown========");
                    break;
            }

            GeiHuaZihao(false, product.definition.id, reason.ToString(), reason.ToString());
        }


        /// <summary>
        /// Checks whether a receipt carries the fields SubscriptionManager needs. On Google Play
        /// the chain Payload → json → developerPayload must decode and contain both trial flags;
        /// Apple, Mac and Amazon receipts pass whenever Payload is present; any other store fails.
        /// </summary>
        bool CheckIfProductIsAvailableForSubscriptionManager(string receipt)
        {
            var receipt_wrapper = (Dictionary<string, object>)MiniJson.JsonDecode(receipt);
            if (receipt_wrapper == null || !receipt_wrapper.ContainsKey("Store") || !receipt_wrapper.ContainsKey("Payload"))
            {
                Debug.Log("The product receipt does not contain enough information");
                return false;
            }
            var store = (string)receipt_wrapper["Store"];
            var payload = (string)receipt_wrapper["Payload"];

            if (payload != null)
            {
                switch (store)
                {
                    case GooglePlay.Name:
                        {
                            var payload_wrapper = (Dictionary<string, object>)MiniJson.JsonDecode(payload);
                            if (!payload_wrapper.ContainsKey("json"))
                            {
                                Debug.Log("The product receipt does not contain enough information, the 'json' field is missing");
                                return false;
                            }
                            var original_json_payload_wrapper = (Dictionary<string, object>)MiniJson.JsonDecode((string)payload_wrapper["json"]);
                            if (original_json_payload_wrapper == null || !original_json_payload_wrapper.ContainsKey("developerPayload"))
                            {
                                Debug.Log("The product receipt does not contain enough information, the 'developerPayload' field is missing");
                                return false;
                            }
                            var developerPayloadJSON = (Dictionary<string, object>)MiniJson.JsonDecode((string)original_json_payload_wrapper["developerPayload"]);
                            if (developerPayloadJSON == null || !developerPayloadJSON.ContainsKey("is_free_trial") || !developerPayloadJSON.ContainsKey("has_introductory_price_trial"))
                            {
                                Debug.Log("The product receipt does not contain enough information, the product is not purchased using 1.19 or later");
                                return false;
                            }
                            return true;
                        }
                    case AmazonApps.Name:
                    case MacAppStore.Name:
                    case AppleAppStore.Name:
                        {
                            return true;
                        }
                    default:
                        {
                            return false;
                        }
                }
            }
            return false;
        }

        /// <summary>
        /// Returns null before initialization, for an unknown id, for a product that is not a
        /// subscription, or when the receipt fails the check.
        /// </summary>
        public SubscriptionInfo GetSubscriptionInfo(string productID)
        {
            if (isInitFailed || !isInited)
                return null;
            
            var product = m_controller.products.WithID(productID);

            if (product == null)
            {
                Debug.Log("the product should have a valid receipt");
                return null;
            }

            if (product.definition.type == ProductType.Subscription)
            {

                if (CheckIfProductIsAvailableForSubscriptionManager(product.receipt))
                {
                    string intro_json =introductory_info_dict?.GetValueOrDefault(product.definition.storeSpecificId);

                    SubscriptionManager p = new SubscriptionManager(product, intro_json);

                    SubscriptionInfo info = p.getSubscriptionInfo();

                    return info;
                }
                else
                {
                    Debug.Log("This product is not available for SubscriptionManager class, only products that are purchase by 1.19+ SDK can use this class.");
                    return null;
                }
            }
            else
            {
                Debug.Log("the product is not a subscription product");
                return null;
            }
        }

        public IEnumerator validRenewal(string goodsCode, Action<string, string> callBack)
        {
            // The callback receives the expiry text (the expiry date plus eight hours) and the
            // goods code, or "-99" when no subscription info is available.
            Log("validRenewal======goodsCode=====" + goodsCode);

            Log("validRenewal======GetSubscriptionInfo(goodsCode)!=null=====" + (GetSubscriptionInfo(goodsCode) != null));
            if (GetSubscriptionInfo(goodsCode) != null)
            {
                string _str = GetSubscriptionInfo(goodsCode).getExpireDate().AddHours(8).ToStringEX();//先直接转化为东八区时间，不判断 时区

                Log("validRenewal======_str=====" + _str);

                if (callBack != null)
                    callBack(_str, goodsCode);


            }
            else
            {
                if (callBack != null)
                    callBack("-99", goodsCode);
            }

            // The method never waits, so StartCoroutine runs it to the end and the callback fires
            // before StartCoroutine returns.
            yield break;
        }


        /// <summary>
        /// These overrides connect the base class entry points to the Unity IAP methods above.
        /// </summary>
        protected override void RestorePurchases(string goodsType, Action<bool, string, string> CallBack)
        {
            IAPDoRestorePurchases(goodsType, CallBack);
        }


        protected override void DoValidRenewalNew(string _itemId, Action<string, string> callBack)
        {
            StartCoroutine(validRenewal(_itemId, callBack));

        }

        protected override void OnInitInstance()
        {
            InitPurchase();
        }

        protected override void Purchase(string itemid)
        {
            BuyProduct(itemid);
        }

        /// <summary>
        /// The price queries return null, or -1 for the decimal price, when GetProduct finds
        /// nothing, including before initialization.
        /// </summary>
        protected override string LocalPriceStr(string itemid)
        {
            var product = GetProduct(itemid);
            if (product == null)
                return null;
            return product.metadata.localizedPriceString;
        }

        protected override string IsoCurrency(string itemid)
        {
            var product = GetProduct(itemid);
            if (product == null)
                return null;
            return product.metadata.isoCurrencyCode;
        }

        protected override decimal LocalPrice2(string itemid)
        {
            var product = GetProduct(itemid);
            if (product == null)
                return -1m;
            return product.metadata.localizedPrice;
        }

        protected override void Log(object msg)
        {
            if (openLog)
                Debug.Log("SDKUnityIAP===" + msg);
        }
    }
}
