/*
 * Runs in-game purchases in three currencies: real-money store items through
 * PurchaseManager<SDKUnityIAP>, an encoded in-game points balance, and diamonds. A real-money
 * purchase starts in YouDianDonXiRMB. It stores the product id in ZhuHao and the caller's
 * callbacks in FuChengGCB/FuShiBCB, then starts the store purchase. The store answers through
 * _ShaZhu, which Init registers, and _ShaZhu routes to FuChengG or FuShiB. FuChengG runs
 * MaoTaiCheng, which checks ZhuHao against the returned item and asks the game server whether the
 * transaction was already used; only then does MaoTaiCB grant rewards, update statistics and send
 * a further report. Several fields are paired with an MD5 of their value, so any getter throws if
 * its backing field changed without its setter.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using SDKPurchase;
using Core.Kernel;
using Core.Kernel.Cipher;

/// <summary>
/// Singleton MonoBehaviour, created on demand by SharedJinxBillingService on a DontDestroyOnLoad
/// object, so the pending purchase state in ZhuHao and the stored callbacks survive scene loads
/// until the store answers.
/// </summary>
public class JinxBillingService : MonoBehaviour
{

    /// <summary>
    /// Set by YouDianDonXiRMB and invoked later from the store callback path. A newer purchase
    /// overwrites them, so only the most recent caller is notified, and a purchase rejected before
    /// they are assigned leaves the previous pair in place.
    /// </summary>
    public Action<string> FuChengGCB;
    public Action<string> FuShiBCB;


    /// <summary>
    /// Backing fields for the product ids assigned in InitPurID. Read them only through the
    /// matching properties, because the properties keep the MD5 copies in step.
    /// </summary>
    private string _WuShiDaoPurID;
    private string _WuShiDaoPurIDXianShi;
    private string _Infinite_Power;
    private string _Infinite_NoADsFreecoin;
    private string _Infinite_NoADsRebirth;
    private string _Infinite_TripleFreecoin;
    private string _subscription_type0;
    /// <summary>
    /// Each _md5_ field starts as "" and only matches its value after the setter has run once;
    /// InitPurID assigns all seven product-id properties during Init.
    /// </summary>
    private string _md5_WuShiDaoPurID = "";
    /// <summary>
    /// The getter hashes the current backing field and compares it with the hash the setter stored.
    /// Any mismatch throws, so assigning _WuShiDaoPurID directly instead of through this setter
    /// makes every later read fail. The properties below repeat this pattern.
    /// </summary>
    public string WuShiDaoPurID
    {
        get
        {
            if (!_md5_WuShiDaoPurID.Equals(MD5Ex.encrypt(_WuShiDaoPurID)))
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }
            return _WuShiDaoPurID;
        }
        set
        {
            _WuShiDaoPurID = value;
            _md5_WuShiDaoPurID = MD5Ex.encrypt(_WuShiDaoPurID);
        }
    }

    private string _md5_WuShiDaoPurIDXianShi = "";
    public string WuShiDaoPurIDXianShi
    {
        get
        {
            if (!_md5_WuShiDaoPurIDXianShi.Equals(MD5Ex.encrypt(_WuShiDaoPurIDXianShi)))
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }
            return _WuShiDaoPurIDXianShi;
        }
        set
        {
            _WuShiDaoPurIDXianShi = value;
            _md5_WuShiDaoPurIDXianShi = MD5Ex.encrypt(_WuShiDaoPurIDXianShi);
        }
    }

    private string _md5_Infinite_Power = "";
    public string Infinite_Power
    {
        get
        {
            if (!_md5_Infinite_Power.Equals(MD5Ex.encrypt(_Infinite_Power)))
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }
            return _Infinite_Power;
        }
        set
        {
            _Infinite_Power = value;
            _md5_Infinite_Power = MD5Ex.encrypt(_Infinite_Power);
        }
    }

    private string _md5_Infinite_NoADsFreecoin = "";
    public string Infinite_NoADsFreecoin
    {
        get
        {
            if (!_md5_Infinite_NoADsFreecoin.Equals(MD5Ex.encrypt(_Infinite_NoADsFreecoin)))
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }
            return _Infinite_NoADsFreecoin;
        }
        set
        {
            _Infinite_NoADsFreecoin = value;
            _md5_Infinite_NoADsFreecoin = MD5Ex.encrypt(_Infinite_NoADsFreecoin);
        }
    }

    private string _md5_Infinite_NoADsRebirth = "";
    public string Infinite_NoADsRebirth
    {
        get
        {
            if (!_md5_Infinite_NoADsRebirth.Equals(MD5Ex.encrypt(_Infinite_NoADsRebirth)))
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }
            return _Infinite_NoADsRebirth;
        }
        set
        {
            _Infinite_NoADsRebirth = value;
            _md5_Infinite_NoADsRebirth = MD5Ex.encrypt(_Infinite_NoADsRebirth);
        }
    }

    private string _md5_Infinite_TripleFreecoin = "";
    public string Infinite_TripleFreecoin
    {
        get
        {
            if (!_md5_Infinite_TripleFreecoin.Equals(MD5Ex.encrypt(_Infinite_TripleFreecoin)))
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }
            return _Infinite_TripleFreecoin;
        }
        set
        {
            _Infinite_TripleFreecoin = value;
            _md5_Infinite_TripleFreecoin = MD5Ex.encrypt(_Infinite_TripleFreecoin);
        }
    }

    private string _md5_subscription_type0 = "";
    public string subscription_type0
    {
        get
        {
            if (!_md5_subscription_type0.Equals(MD5Ex.encrypt(_subscription_type0)))
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }
            return _subscription_type0;
        }
        set
        {
            _subscription_type0 = value;
            _md5_subscription_type0 = MD5Ex.encrypt(_subscription_type0);
        }
    }










    /// <summary>
    /// Backing store for SharedJinxBillingService; jinxBillingServiceObject is the GameObject that
    /// carries the component.
    /// </summary>
    private static JinxBillingService _sharedInstance;
    private static GameObject jinxBillingServiceObject = null;

    /// <summary>
    /// _BuyDiamondCount holds the count XORed with _BuyDiamondCountKey, never the plain value.
    /// </summary>
    private int _BuyDiamondCount;
    private int _BuyDiamondCountKey;

    private string _md5_BuyDiamondCount = "";
    /// <summary>
    /// The setter picks a new key on each write (Random.Range with ints excludes the upper bound,
    /// so 0 to 65534) and hashes the masked value. Example: writing 100 with key 7 stores 100^7 =
    /// 99 plus the hash of 99; the getter checks that hash and returns 99^7 = 100.
    /// </summary>
    private int BuyDiamondCount
    {
        get
        {
            if (!_md5_BuyDiamondCount.Equals(MD5Ex.encrypt(_BuyDiamondCount)))
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }
            return _BuyDiamondCount ^ _BuyDiamondCountKey;
        }
        set
        {
            _BuyDiamondCountKey = UnityEngine.Random.Range(0, 65535);
            _BuyDiamondCount = value ^ _BuyDiamondCountKey;
            _md5_BuyDiamondCount = MD5Ex.encrypt(_BuyDiamondCount);
        }
    }

    /// <summary>
    /// Hard-wired to false.
    /// </summary>
    public static bool IsPayForDouZuan
    {
        get
        {
            return false;
        }
    }



    /// <summary>
    /// -1 is the marker for "no time scale saved". ShowNotEnoughDiamond and _ShaZhu restore
    /// Time.timeScale only when a value other than -1 is stored, then reset the marker.
    /// </summary>
    private float lastTimeScale = -1f;




    /// <summary>
    /// The product id of the purchase in progress. YouDianDonXiRMB sets it; MaoTaiCB clears it
    /// after granting, and MaoTaiCheng clears it on its reject paths. MaoTaiCheng treats an empty
    /// value as a grant already handed out.
    /// </summary>
    private string _ZhuHao;
    private string _md5_ZhuHao = "";
    private string ZhuHao
    {
        get
        {
            if (!_md5_ZhuHao.Equals(MD5Ex.encrypt(_ZhuHao)))
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }
            return _ZhuHao;
        }
        set
        {
            _ZhuHao = value;
            _md5_ZhuHao = MD5Ex.encrypt(_ZhuHao);
        }
    }

    /// <summary>
    /// The bool test uses Unity's Object truth check, so a destroyed instance also counts as
    /// missing and a fresh GameObject and component are built. Init runs once for each newly added
    /// component.
    /// </summary>
    public static JinxBillingService SharedJinxBillingService
    {
        get
        {
            if (!_sharedInstance)
            {
                jinxBillingServiceObject = new GameObject("Default_JinxBillingService");
                DontDestroyOnLoad(jinxBillingServiceObject);
                _sharedInstance = jinxBillingServiceObject.AddComponent<JinxBillingService>();
                _sharedInstance.Init();
            }
            return _sharedInstance;
        }
    }
    /// <summary>
    /// BuyDiamondCount is reset on every call, before the isInit guard; the rest runs once per
    /// instance. The fee table and buy records are initialised before InitPurID and the store
    /// manager. The store manager is created last, with _ShaZhu as its result callback.
    /// </summary>
    public void Init()
    {
        BuyDiamondCount = 0;
        if (isInit)
        {
            return;
        }
        isInit = true;
        LocDBFeeChargingOpt.instance.init();
        BuyRecordsOpt.instance.init();
        InitPurID();
        PurchaseManager<SDKUnityIAP>.InitInstance(this._ShaZhu);
    }
    bool isInit = false;

    /// <summary>
    /// Assigns through the properties so each id gets its stored hash; reading any of these
    /// properties before this runs does not compare against a real hash.
    /// </summary>
    void InitPurID()
    {
        WuShiDaoPurID = "WUSHIDAO_BUY_YUANJIA"; ;
        WuShiDaoPurIDXianShi = "WUSHIDAO_BUY_LimitSale";
        Infinite_Power = "Infinite_Power";
        Infinite_NoADsFreecoin = "Infinite_NoADsFreecoin";
        Infinite_NoADsRebirth = "Infinite_NoADsRebirth";
        Infinite_TripleFreecoin = "Infinite_TripleFreecoin";
        subscription_type0 = "subscription_type0";
    }




    /// <summary>
    /// Turns a market slot index into a code with GetPurchaseStringById, then returns the game-side
    /// price text from GetLocalizedPriceString, not the store price.
    /// </summary>
    public string GetLocalizedPiaoZIByPurIndex(int ZhuIndex, string defVal = "0")
    {
        string goodCode = GetPurchaseStringById(ZhuIndex);
        return GetLocalizedPriceString(goodCode, defVal);
    }

    /// <summary>
    /// Returns the store's price text for the mapped code. Any exception becomes the localized
    /// "GGplay_no_login_price_tips" text, and callers compare against that exact text to detect a
    /// missing store price.
    /// </summary>
    private string GetYuanshiLocalizedJiaGString(string ZhuIndex, string defVal = "0")
    {
        try
        {
            ZhuIndex = GetPurchaseStringByRealmoneytype(ZhuIndex);
            return PurchaseManager<SDKUnityIAP>.GetLocalPriceStr(ZhuIndex, defVal);
        }

        catch (Exception ex)
        {
            Debug.Log("ex====" + ex);
            return JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("GGplay_no_login_price_tips");
        }
    }











    #region IAP


    public string GetIsoCurrencyByGoodCode(string goodsType)
    {

        return PurchaseManager<SDKUnityIAP>.GetIsoCurrencyByGoodCode(goodsType);
    }
    /// <summary>
    /// Reads the price from the current QiaoGeBi manager. A negative result means no price and
    /// becomes 999999, which every caller here treats as unavailable by testing for &gt; 100000.
    /// Example: -1 gives 999999, so GetLocalizedPriceString returns its defVal.
    /// </summary>
    public decimal GetPriceByGoodCode(string goodsType)
    {
        goodsType = GetPurchaseStringByRealmoneytype(goodsType);
        int jiag = JinxServiceFactory.SharedJinxServiceFactory().GetCurQiaoGeBiManager().GetDianQuanUiJiaGe(goodsType);
        if (jiag >= 0)
        {
            return jiag;
        }
        return new decimal(999999);
    }
    public decimal GetRMBPriceByGoodCode(string goodsType)
    {
        return PurchaseManager<SDKUnityIAP>.GetLocalPrice2(goodsType);
    }
    /// <summary>
    /// Sums game-side prices. A code without a price adds 999999 to the total, since this method
    /// does not check for it.
    /// </summary>
    public string GetPriceZuHe(string[] yuanjiaMoneyID)
    {
        decimal old_price = 0;
        for (int i = 0, j = yuanjiaMoneyID.Length; i < j; i++)
        {
            old_price += GetPriceByGoodCode(yuanjiaMoneyID[i]);
        }
        return floatTool.ToStringEX(old_price);
    }
    /// <summary>
    /// Sums store prices but takes the currency from the first code only; an empty array throws at
    /// yuanjiaMoneyID[0]. KRW and JPY drop the fraction: 12000.7 becomes "KRW 12000", while 1.5 in
    /// USD becomes "USD 1.50".
    /// </summary>
    public string GetRMBPriceZuHe(string[] yuanjiaMoneyID)
    {
        decimal old_price = 0;
        for (int i = 0, j = yuanjiaMoneyID.Length; i < j; i++)
        {
            old_price += GetRMBPriceByGoodCode(yuanjiaMoneyID[i]);
        }
        string ss = GetIsoCurrencyByGoodCode(yuanjiaMoneyID[0]);
        if (ss == "KRW" || ss == "JPY")
        {
            return string.Format("{0} {1}", ss, (int)old_price);
        }
        else
        {
            return string.Format("{0} {1:f2}", ss, old_price);
        }
    }
    /// <summary>
    /// Returns defVal when GetPriceByGoodCode produced its 999999 marker; otherwise returns the
    /// price formatted by floatTool.
    /// </summary>
    public string GetLocalizedPriceString(string purchasableId, string defVal = "0")
    {
        decimal money = GetPriceByGoodCode(purchasableId);
        if (money > new decimal(100000))
        {
            return defVal;
        }
        return floatTool.ToStringEX(money);
    }
    /// <summary>
    /// Same rule as GetLocalizedPriceString but returns the number, with defVal for the 999999
    /// marker.
    /// </summary>
    public decimal GetLocalizedPrice(string purchasableId, decimal defVal = 0)
    {
        decimal money = GetPriceByGoodCode(purchasableId);
        if (money > new decimal(100000))
        {
            return defVal;
        }
        return money;
    }
    /// <summary>
    /// Two steps. First the store price text for the mapped id decides whether the store has a
    /// price: empty text or the "no login" tip returns that tip. Only then is the result built from
    /// the currency code and GetLocalPrice2 of the unmapped id. FuShiB compares this method's
    /// result with the tip text to choose its popup.
    /// </summary>
    public string GetLocalizedRMBPriceString(string purchasableId, string defVal = "0")
    {
        try
        {
            string purchasableId2 = purchasableId;
            purchasableId = GetPurchaseStringByRealmoneytype(purchasableId);
            string jiagestring = GetYuanshiLocalizedJiaGString(purchasableId, defVal);

            if (string.IsNullOrEmpty(jiagestring))
            {
                return JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("GGplay_no_login_price_tips");
            }
            if (jiagestring == JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("GGplay_no_login_price_tips"))
            {
                return jiagestring;
            }

            if (Regex.IsMatch(jiagestring, "[^0-9]+"))
            {
                _ = Regex.Match(jiagestring, "[^0-9]+").Value;
            }
            string result = "";

            // KRW and JPY are shown as whole numbers through IntTool; other currencies get two
            // decimals.
            string isoCode = PurchaseManager<SDKUnityIAP>.GetIsoCurrencyByGoodCode(purchasableId2);
            if (PurchaseManager<SDKUnityIAP>.GetIsoCurrencyByGoodCode(purchasableId2) == "KRW" || PurchaseManager<SDKUnityIAP>.GetIsoCurrencyByGoodCode(purchasableId2) == "JPY")
            {
                result = isoCode + " " + IntTool.ToStringEX((int)PurchaseManager<SDKUnityIAP>.GetLocalPrice2(purchasableId2, 0));
            }
            else
            {
                decimal money = PurchaseManager<SDKUnityIAP>.GetLocalPrice2(purchasableId2, 0);
                result = isoCode + " " + money.ToString("f2");
            }

            return result;
        }
        catch (Exception ex)
        {
            Debug.Log("ex===" + ex);
            return JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("GGplay_no_login_price_tips");
        }
    }
    /// <summary>
    /// Recovers the undiscounted price by dividing by zhekou, for example a price of 6 with zhekou
    /// 0.5 gives "12". A zhekou of 0 makes the decimal division throw, which this method does not
    /// catch.
    /// </summary>
    public string GetLocalizedYuanjiaPriceString(string goodsType, string defVal = "0", float zhekou = 1)
    {
        decimal money = GetPriceByGoodCode(goodsType);
        if (money > new decimal(100000))
        {
            return defVal;
        }
        return floatTool.ToStringEX(money / (decimal)zhekou);
    }

    /// <summary>
    /// Both DouZuan price methods return "" for any input.
    /// </summary>
    public string GetLocalizedDouZuanPriceString(string purchasableId, string defVal = "0")
    {
        return "";
    }
    public string GetLocalizedDouZuanYuanJiaPriceString(string purchasableId, string defVal = "0", float zhekou = 1)
    {
        return "";
    }
    /// <summary>
    /// Store-currency version of GetLocalizedYuanjiaPriceString. Here any exception, including a
    /// zhekou of 0 in the division, is caught and turned into the "no login" tip text instead of
    /// being thrown.
    /// </summary>
    public string GetLocalizedYuanjiaRMBPriceString(string goodsType, string defVal = "0", float zhekou = 1)
    {

        string result = defVal;
        try
        {
            string jiagestring = GetYuanshiLocalizedJiaGString(goodsType, defVal);
            if (string.IsNullOrEmpty(jiagestring))
            {
                return JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("GGplay_no_login_price_tips");
            }
            if (Regex.IsMatch(jiagestring, "[^0-9]+"))
            {
                _ = Regex.Match(jiagestring, "[^0-9]+").Value;
            }
            string isoCode = PurchaseManager<SDKUnityIAP>.GetIsoCurrencyByGoodCode(goodsType);
            if (PurchaseManager<SDKUnityIAP>.GetIsoCurrencyByGoodCode(goodsType) == "KRW" || PurchaseManager<SDKUnityIAP>.GetIsoCurrencyByGoodCode(goodsType) == "JPY")
            {
                result = isoCode + " " + IntTool.ToStringEX((int)(PurchaseManager<SDKUnityIAP>.GetLocalPrice2(goodsType) / (decimal)zhekou));
            }
            else
            {
                decimal money = PurchaseManager<SDKUnityIAP>.GetLocalPrice2(goodsType);
                result = isoCode + " " + (money / (decimal)zhekou).ToString("f2");
            }
        }
        catch (Exception ex)
        {
            Debug.Log("ex===" + ex);
            result = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("GGplay_no_login_price_tips");
        }
        return result;
    }


    /// <summary>
    /// Every branch, the four listed skin codes and the default, returns the input as given.
    /// </summary>
    public string GetPurchaseStringByRealmoneytype(string _Realmoneytype)
    {
        string _purchasableId = "";
        switch (_Realmoneytype)
        {
            case "c00_skin1":
                _purchasableId = "c00_skin1";
                break;
            case "c00_skin3":
                _purchasableId = "c00_skin3";
                break;
            case "c00_skin2":
                _purchasableId = "c00_skin2";
                break;
            case "c00_skin4":
                _purchasableId = "c00_skin4";
                break;
            default:
                _purchasableId = _Realmoneytype;
                break;
        }
        return _purchasableId;
    }
    /// <summary>
    /// Indexes 0 to 3 select GEMS_MARKET_GOODS_0 to _3; any other index, negative ones included,
    /// falls back to GOODS_0.
    /// </summary>
    public string GetPurchaseStringById(int _purchasableIndex)
    {
        if (_purchasableIndex == 0)
        {
            return GetPurchaseStringByRealmoneytype("GEMS_MARKET_GOODS_0");
        }
        if (_purchasableIndex == 1)
        {
            return GetPurchaseStringByRealmoneytype("GEMS_MARKET_GOODS_1");
        }
        if (_purchasableIndex == 2)
        {
            return GetPurchaseStringByRealmoneytype("GEMS_MARKET_GOODS_2");
        }
        if (_purchasableIndex == 3)
        {
            return GetPurchaseStringByRealmoneytype("GEMS_MARKET_GOODS_3");
        }
        return GetPurchaseStringByRealmoneytype("GEMS_MARKET_GOODS_0");
    }


    /// <summary>
    /// Maps exact prices to event codes: 6 and 12 both give EQUIP_1, 18 gives EQUIP_2, 30 gives
    /// EQUIP_3, 68 gives EQUIP_4, and any other price gives EQUIP_1.
    /// </summary>
    public string GetPurchaseStringByPrice(int _Price)
    {
        if (_Price == 6)
        {
            return GetPurchaseStringByRealmoneytype("EVENT_ADDITION_EQUIP_1");
        }
        if (_Price == 12)
        {
            return GetPurchaseStringByRealmoneytype("EVENT_ADDITION_EQUIP_1");
        }
        if (_Price == 18)
        {
            return GetPurchaseStringByRealmoneytype("EVENT_ADDITION_EQUIP_2");
        }
        if (_Price == 30)
        {
            return GetPurchaseStringByRealmoneytype("EVENT_ADDITION_EQUIP_3");
        }
        if (_Price == 68)
        {
            return GetPurchaseStringByRealmoneytype("EVENT_ADDITION_EQUIP_4");
        }
        return GetPurchaseStringByRealmoneytype("EVENT_ADDITION_EQUIP_1");
    }

    /// <summary>
    /// Every quality value, including the explicit 0 and 1 cases, returns SALE_WEAPON_FENX.
    /// </summary>
    public string GetPurchaseWeaponStringByQuility(int _Quility)
    {
        if (_Quility == 0)
        {
            return GetPurchaseStringByRealmoneytype("SALE_WEAPON_FENX");
        }
        if (_Quility == 1)
        {
            return GetPurchaseStringByRealmoneytype("SALE_WEAPON_FENX");
        }
        return GetPurchaseStringByRealmoneytype("SALE_WEAPON_FENX");
    }
    #endregion
    #region JinBi

    /// <summary>
    /// Spends the encoded in-game points balance. The price text is decoded with LianHuaQingWenstr
    /// and has its separator key removed before parsing; the balance is decoded the same way with a
    /// different key. Exactly one callback fires: success receives JiFeiDianHao, and failure
    /// receives a localized reason for a missing price, a missing or "-1" user id, or too few
    /// points.
    /// </summary>
    public void YouDianDonxi(string JiFeiDianHao, Action<string> _FuChengG, Action<string> _FuShiB)
    {
        bool sucess = false;
        string errorMessage = JiFeiDianHao;
        string huafeijiageString = JinxServiceFactory.SharedJinxServiceFactory().GetCurQiaoGeBiManager().GetDianJuanJiaGe(JiFeiDianHao);
        if (string.IsNullOrEmpty(huafeijiageString))
        {
            errorMessage = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("JinxCommonPopup_GetIpFailWindows_Info");
            Debug.Log("获取计费点价格错误");
        }
        else
        {
            string userId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
            if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
            {
                errorMessage = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("JinxCommonPopup_GetIpFailWindows_Info");
                Debug.Log("数据错误，UID为空");
            }
            else
            {
                string jiegefenge = JinxServiceFactory.SharedJinxServiceFactory().GetCurQiaoGeBiManager().GetCurDianJuanJiaGeMiYAO();
                huafeijiageString = huafeijiageString.LianHuaQingWenstr();
                int huafeijiage = IntTool.Parse(huafeijiageString.Replace(jiegefenge, ""));

                string strQiaoyebi = JinxServiceFactory.SharedJinxServiceFactory().GetCurQiaoGeBiManager().GetQiaoYeBiC().LianHuaQingWenstr();
                string miyao = JinxServiceFactory.SharedJinxServiceFactory().GetCurQiaoGeBiManager().GetCurMiYAO();
                if (IntTool.Parse(strQiaoyebi.Replace(miyao, "")) >= huafeijiage)
                {
                    // The deduction string is the user id followed by the negated price, so user
                    // "123" paying 50 gives "123-50" before BoJiBan encodes it for AddQiaoYeBiC.
                    string resultStr = string.Format("{0}{1}", userId, -huafeijiage).BoJiBan();
                    JinxServiceFactory.SharedJinxServiceFactory().GetCurQiaoGeBiManager().AddQiaoYeBiC(resultStr, "JinxBillingService", "YouDianDonxi");
                    sucess = true;

                }
                else
                {
                    errorMessage = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("DianQuanBuZu");
                }
            }
        }
        if (sucess)
        {
            _FuChengG?.Invoke(JiFeiDianHao);
        }
        else
        {
            _FuShiB?.Invoke(errorMessage);
        }
    }



    #endregion
    #region IAP

    /// <summary>
    /// Starts a real-money purchase. Without network it only reports failure with "" and shows the
    /// network popup. Otherwise it shows the loading spinner and sets FreezyAndBackBth, then asks
    /// BuyRecordsOpt whether this item may not be bought; if so, both are undone and failure fires.
    /// ZhuHao and the callbacks are stored only after these checks pass.
    /// </summary>
    public void YouDianDonXiRMB(string JiFeiDianHao, Action<string> _FuChengG, Action<string> _FuShiB = null)
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            _FuShiB?.Invoke("");
            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupCheckNetwork();
            return;
        }
        JinxCommonPopup.jinxCommonPopupInstance.JuhuaShow(false);
        AlneNorADManager.FreezyAndBackBth = true;
        FlurryStatisticsGame.PurchaseInfoStep(JiFeiDianHao, 0, true);

        bool isBuyState = BuyRecordsOpt.instance.CheckBuyItem(JiFeiDianHao, this);
        if (isBuyState)
        {
            JinxCommonPopup.jinxCommonPopupInstance.JuhuaHide(false);
            AlneNorADManager.FreezyAndBackBth = false;
            _FuShiB?.Invoke("");
            return;
        }
        ZhuHao = JiFeiDianHao;

        FuChengGCB = _FuChengG;
        FuShiBCB = _FuShiB;

        SGCheckfu(JiFeiDianHao, GongziMaIDan, _FuShiB);
    }

    /// <summary>
    /// Logs step 1, then either buys directly or first asks for a payment channel. Because
    /// &amp;&amp; binds tighter than ||, the channel popup appears for the TapTap_Global channel on
    /// any build, or for a non-review build where isRU is true.
    /// </summary>
    void GongziMaIDan(string purchasableId)
    {
        FlurryStatisticsGame.PurchaseInfoStep(purchasableId, 1, true);

        if (AppConstant.SunnyChannel == SunnyChannel.TapTap_Global || !GameGate.IsReviewVersion && GameLanguageIP.isRU)
        {
            string price = PurchaseManager<SDKUnityIAP>.GetLocalPriceStr(purchasableId, "0");

            JinxCommonPopup.jinxCommonPopupInstance.JuhuaHide(false);
            JinxCommonPopup.jinxCommonPopupInstance.ShowPayPopupWindow(price, (int channel) =>
            {
                Debug.Log("channel===" + channel);
                switch (channel)
                {
                    // Channel 0 shows the spinner again and continues with the normal store
                    // purchase, whose result returns through _ShaZhu.
                    case 0:
                        JinxCommonPopup.jinxCommonPopupInstance.JuhuaShow(false);
                        PurchaseManager<SDKUnityIAP>.DoPurchase(purchasableId);
                        break;
                    // Channel 1 only opens an external page; neither stored callback fires on this
                    // path, and ZhuHao stays set.
                    case 1:
                        Application.OpenURL("https://store.example");
                        break;
                    default:
                        FuShiBCB?.Invoke("Error: Unsupported payment channel");
                        break;
                }
            }, (string msg) =>
            {
                FuShiBCB?.Invoke(msg);
            });
            return;
        }

        PurchaseManager<SDKUnityIAP>.DoPurchase(purchasableId);
    }
    /// <summary>
    /// Calls the continuation immediately with the same purchasable id.
    /// </summary>
    void SGCheckfu(string purchasableId, Action<string> CanZhiFuDo, Action<string> _FuShiB)
    {
        CanZhiFuDo(purchasableId);
    }



    #endregion
    #region DouZuan
    /// <summary>
    /// Undoes purchase state before reporting. It hides the spinner, clears BuyDiamondCount,
    /// restores any saved time scale and sends "Fails" to the caller. Then it opens the diamond
    /// shop popup and unfreezes buttons.
    /// </summary>
    void ShowNotEnoughDiamond(Action<string> _FuShiB, int _sourceIndexCode = 0)
    {
        JinxCommonPopup.jinxCommonPopupInstance.JuhuaHide(false);
        BuyDiamondCount = 0;
        if (lastTimeScale != -1f)
        {
            Time.timeScale = lastTimeScale;
            lastTimeScale = -1f;
        }

        if (_FuShiB != null)
        {
            _FuShiB("Fails");
        }
        JinxCommonPopup.jinxCommonPopupInstance.ShowBuyDiamodPopup();
        MyButton.isFreeze = false;
    }
    /// <summary>
    /// Example: with 50 diamonds and cost 30, JiaFaLao(-30) is passed to JiaZuanB1Zheng and success
    /// receives "30". With 20 diamonds the not-enough path runs and nothing is deducted.
    /// </summary>
    public void YouDianDonxiZuanShi(int cost, Action<string> _FuChengG, Action<string> _FuShiB, int _sourceIndexCode = 0)
    {
        HuoBiDataService huoBiDataService = JinxServiceFactory.SharedJinxServiceFactory().GetHuoBiDataService();
        if (huoBiDataService.GetDiamondCount() >= cost)
        {
            huoBiDataService.JiaZuanB1Zheng(FaLaoHuHang.JiaFaLao(-cost), "JinxBillingService", "YouDianDonxiZuanShi");
            _FuChengG?.Invoke(cost.ToString());
            return;
        }
        ShowNotEnoughDiamond(_FuShiB, _sourceIndexCode);
    }
    #endregion

    #region yijice
    /// <summary>
    /// Store result entry point registered in Init. On every result it first releases the UI locks
    /// set in YouDianDonXiRMB and restores any saved time scale. It logs step 12, then routes to
    /// FuChengG on success or FuShiB on failure.
    /// </summary>
    void _ShaZhu(bool isSuccess, string way, string codeID, string msg, string FailMsg)
    {
        MyButton.isFreeze = false;
        AlneNorADManager.FreezyAndBackBth = false;
        JinxCommonPopup.jinxCommonPopupInstance.JuhuaHide(false);
        if (lastTimeScale != -1f)
        {
            Time.timeScale = lastTimeScale;
            lastTimeScale = -1f;
        }
        FlurryStatisticsGame.PurchaseInfoStep(codeID, 12, isSuccess, FailMsg);
        if (isSuccess)
        {
            FuChengG(way, codeID, msg, "");
        }
        else
        {
            FuShiB(codeID, msg, FailMsg);
        }
    }


    /// <summary>
    /// Clears BuyDiamondCount and passes codeID, not the message, to the stored failure callback.
    /// The popup is then chosen in order: a store-login hint when the price lookup for ZhuHao
    /// yields the "no login" tip, the failure text when present and isCN is set, otherwise the
    /// generic failure popup. ZhuHao itself is not cleared here.
    /// </summary>
    void FuShiB(string codeID, string msg, string _FailMsg)
    {
        JinxCommonPopup.jinxCommonPopupInstance.JuhuaHide(false);
        BuyDiamondCount = 0;
        FuShiBCB?.Invoke(codeID);
        if (GetLocalizedRMBPriceString(ZhuHao) == JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("GGplay_no_login_price_tips"))
        {
            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupByLocalKey("Pay_Fain_tips_login_GGplay");
        }
        else if (!string.IsNullOrEmpty(_FailMsg) && GameLanguageIP.isCN)
        {
            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopup(JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("JinxCommonPopup_SimplePopup_PayFailed") + "：" + _FailMsg);
        }
        else
        {
            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupPayFailed();
        }
    }
    /// <summary>
    /// While the server URL contains the loopback address, it fetches server info and reruns itself
    /// with the same arguments. If that fetch fails, only a network popup appears and neither
    /// callback fires. Otherwise any positive BuyDiamondCount is granted and reset, step 13 is
    /// logged, and MaoTaiCheng verifies the order.
    /// </summary>
    void FuChengG(string way, string _itemId, string _recept, string step)
    {
        if(EncryptServiceImpl.sharedInstance.UrlGameServer.Contains("127.0.0.1"))
        {
            JinxHttpClien.SharedJinxHttpClien().GetSvInfo(true, () =>
            {
                FuChengG(way, _itemId, _recept, step);
            }, () =>
            {
                JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupCheckNetwork();
            });
            return;
        }
        JinxCommonPopup.jinxCommonPopupInstance.JuhuaShow(false);
        if (BuyDiamondCount > 0)
        {
            JinxServiceFactory.SharedJinxServiceFactory().GetHuoBiDataService().JiaZuanB1Zheng(FaLaoHuHang.JiaFaLao(BuyDiamondCount), "JinxBillingService", "FuChengG");
            FlurryStatisticsGame.Diamond_Get_Way_RMB(BuyDiamondCount);
        }
        BuyDiamondCount = 0;
        FlurryStatisticsGame.PurchaseInfoStep(_itemId, 13, true, _recept);
        MaoTaiCheng(way, _itemId, _recept, step);


    }


    /// <summary>
    /// Acts only when billingType equals the goods code of subscription_type0 in the fee table. It
    /// then validates the renewal with the store and, on success, records the expiry before calling
    /// callFunc. For any other billing type, or a missing fee row, callFunc is never invoked.
    /// </summary>
    public void QingTianYAN(string billingType, Action callFunc)
    {
        LocDBFeeCharging fee = LocDBFeeChargingOpt.instance.getFee(subscription_type0);
        if (fee != null)
        {
            if (billingType == fee.goodsCode)
            {
                Action<string, string> isSuccess = delegate (string pars1, string pars2)
                {
                    CheckSubscriptionSuccessCallBack(pars1, billingType);
                    callFunc?.Invoke();
                };

                PurchaseManager<SDKUnityIAP>.DoValidRenewal(billingType, isSuccess);
            }
        }
    }

    /// <summary>
    /// Grant path, reached only after MaoTaiCheng accepted the order. shuzhi is the fee-table price
    /// of ZhuHao, read before ZhuHao is cleared. The caller's success callback runs before the
    /// totals, flags and statistics below are updated.
    /// </summary>
    private void MaoTaiCB(string way, string _itemId, string _recept, string step)
    {
        FlurryStatisticsGame.PurchaseInfoStep(_itemId, 16, true);


        JinxCommonPopup.jinxCommonPopupInstance.JuhuaHide(false);
        AlneNorADManager.FreezyAndBackBth = false;
        int shuzhi = GetPriceForTestUnity(ZhuHao);

        if (FuChengGCB != null)
        {
            FlurryStatisticsGame.PurchaseInfoStep(_itemId, 17, true);
            FuChengGCB(_itemId);
        }

        //add user money
        JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().SaveUserMoney(shuzhi, true);
        JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().AddUserPayTimes(1);
        JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().AddNotAdultMonthPayCount(shuzhi);
        JinxServiceFactory.SharedJinxServiceFactory().GetLeiChongDataManager().AddCurLeiChongJinDu(FaLaoHuHang.JiaFaLao(shuzhi));
        JinxServiceFactory.SharedJinxServiceFactory().GetHolidaySaleDataService().AddLeiChong(FaLaoHuHang.JiaFaLao(shuzhi));
        JinxServiceFactory.SharedJinxServiceFactory().GetHolidaySignDataService().AddTotalJiFen(shuzhi);
        JinxServiceFactory.SharedJinxServiceFactory().GetThirtyDaysSignManager().SetTodayIsRecharge();
        string userid = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (!string.IsNullOrEmpty(userid) && !"-1".Equals(userid))
        {
            // The recharge amount uses integer division, so a price of 68 adds 6 and a price of 6
            // adds 0. The value is combined with the user id as in YouDianDonxi and encoded with
            // BoJiBan.
            string gematrix = string.Format("{0}{1}", userid, shuzhi / 10).BoJiBan();
            JinxServiceFactory.SharedJinxServiceFactory().GetCurQiaoGeBiManager().AddDianQuanLeiChongCount(gematrix, "JinxBillingService", "MaoTaiCB");
            JinxServiceFactory.SharedJinxServiceFactory().GetCurQiaoGeBiManager().AddJiSuanRewardDianQuanLeiChongCount(gematrix, "JinxBillingService", "MaoTaiCB");

            JinxServiceFactory.SharedJinxServiceFactory().GetCurQiaoGeBiManager().AddXianShiLeiChongJinDu(gematrix, "JinxBillingService", "MaoTaiCB");
        }

        if (!JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetDefaultCharacter().IsNoINSTLlADs)
        {
            JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetDefaultCharacter().IsNoINSTLlADs = true;
        }
        JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().SaveCharactersData(true);

        if (!JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetPlayerIsPayRealMoney())
        {
            JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().SetPlayerIsPayRealMoney(true);
        }



        // These analytics calls and the Facebook log below all read ZhuHao, so it must still be
        // set here; it is cleared right after.
        FlurryStatisticsGame.First_UseMoney(GetLocalizedRMBPriceString(ZhuHao), GetisoCode(ZhuHao), GetDefPrice(ZhuHao), ZhuHao);
        FlurryStatisticsGame.OnePurchseID_Total_UseMoney(GetLocalizedRMBPriceString(ZhuHao), GetisoCode(ZhuHao), GetDefPrice(ZhuHao), ZhuHao);

        string priceFirst = floatTool.ToStringEX(GetRMBPriceByGoodCode(ZhuHao));
        string isoCode = GetisoCode(ZhuHao);

        // The price text is parsed with the same cultureInfo used elsewhere for server times, so
        // the decimal separator must match that culture.
        FacebookSDKManager.ShareInstance.FBLogPurchase(float.Parse(StringTool.ToStringEX(priceFirst), JinxServerTimeServiceImpl.cultureInfo), isoCode, _itemId);

        // Clearing ZhuHao makes a second success report for the same purchase stop at the empty
        // check in MaoTaiCheng instead of granting again.
        ZhuHao = "";

        JinxHttpClien.SharedJinxHttpClien().SaveUserData(false);
        // Orders whose receipt is "unity" skip the receipt report, and so also skip the
        // subscription check that the report triggers.
        if (!_recept.Equals("unity"))
        {
            fulaiJiPost(_itemId, _recept);
        }
    }
    /// <summary>
    /// Every field is DES-encoded and added both to the form and to canShuDatas, so the signature
    /// covers exactly the values sent; time_ms and nonceStr are sent unencoded. Both outcomes of
    /// the post, success or error, continue with QingTianYAN. The only exception is a reply that
    /// CheckISZuoBiBao flags, which shows the cheat notice instead.
    /// </summary>
    private void fulaiJiPost(string _itemId, string _recept)
    {
        string userId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        WWWForm uwrform = new WWWForm();
        List<CanShuData> canShuDatas = new List<CanShuData>();
        string uselbase64s = SecretKeyFactory.DESEnCode(userId);
        uwrform.AddField("UserId", uselbase64s);
        canShuDatas.Add(new CanShuData("UserId", uselbase64s));

        string _itemIdbase64 = SecretKeyFactory.DESEnCode(_itemId);
        uwrform.AddField("ItemId", _itemIdbase64);
        canShuDatas.Add(new CanShuData("ItemId", _itemIdbase64));

        string _transIdbase64 = SecretKeyFactory.DESEnCode(_recept);
        uwrform.AddField("TransId", _transIdbase64);
        canShuDatas.Add(new CanShuData("TransId", _transIdbase64));

        string _timebase64 = SecretKeyFactory.DESEnCode(UnbiasedTime.Instance.Now().ToString(JinxServerTimeServiceImpl.cultureInfo));
        uwrform.AddField("Time", _timebase64);
        canShuDatas.Add(new CanShuData("Time", _timebase64));

        string time_ms = JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvTimebyms().ToString(JinxServerTimeServiceImpl.cultureInfo);
        uwrform.AddField("time_ms", time_ms);
        canShuDatas.Add(new CanShuData("time_ms", time_ms));

        string nonceStr = SVJiaMiTool.GetRandon32string();
        uwrform.AddField("nonceStr", nonceStr);
        canShuDatas.Add(new CanShuData("nonceStr", nonceStr));

        // The signature is computed from the parameter list and added to the form only, so it is
        // not part of its own input.
        string mry = SVJiaMiTool.GetMiYao20Mi(canShuDatas);
        uwrform.AddField("sign", mry);

        WWWMgr.instance.StartUWRPost(EncryptServiceImpl.sharedInstance.GetStatisticsIP(), uwrform, (www, pars) =>
        {
            string text = www.downloadHandler.text;

            if (GameGate.sharedInstance.CheckISZuoBiBao(text))
            {
                GameGate.sharedInstance.ShowYouCHEATme(ZuobiTypeEnum.ZuoBiBao.ToString());
                return;
            }
            QingTianYAN(_itemId, null);
        }, (www, pars) =>
        {
            QingTianYAN(_itemId, null);
        }, null, 30);
    }

    public string GetisoCode(string purchasableId, string defVal = "0")
    {
        return PurchaseManager<SDKUnityIAP>.GetIsoCurrency(purchasableId, defVal);
    }

    /// <summary>
    /// These lookups return defVal when the fee table has no row. getFee is keyed by purchasable
    /// id, while getFeeByGoodsCode is keyed by the store goods code.
    /// </summary>
    private string GetGoodNameByGoodCode(string purchasableId, string defVal = "unknow")
    {
        LocDBFeeCharging item = LocDBFeeChargingOpt.instance.getFee(purchasableId);
        if (item == null)
        {
            return defVal;
        }
        return item.goodsName;
    }

    public string GetID(string purchasableId, string defVal = "0")
    {
        LocDBFeeCharging item = LocDBFeeChargingOpt.instance.getFee(purchasableId);
        if (item == null)
        {
            return defVal;
        }
        return item.ID;
    }
    public string GetgoodsCode(string purchasableId, string defVal = "0")
    {
        LocDBFeeCharging item = LocDBFeeChargingOpt.instance.getFee(purchasableId);
        if (item == null)
        {
            return defVal;
        }
        return item.goodsCode;
    }
    public string GetDefPrice(string purchasableId, string defVal = "0")
    {
        LocDBFeeCharging item = LocDBFeeChargingOpt.instance.getFee(purchasableId);
        if (item == null)
        {
            return defVal;
        }
        return item.price.ToString();
    }

    public string GetDefPriceByCodeID(string codeID, string defVal = "0")
    {
        LocDBFeeCharging item = LocDBFeeChargingOpt.instance.getFeeByGoodsCode(codeID);
        if (item == null)
        {
            return defVal;
        }
        return item.price.ToString();
    }

    public string GetDefIDByCodeID(string codeID, string defVal = "0")
    {
        LocDBFeeCharging item = LocDBFeeChargingOpt.instance.getFeeByGoodsCode(codeID);
        if (item == null)
        {
            return defVal;
        }
        return item.ID;
    }




    /// <summary>
    /// Checks the order before any reward. An empty ZhuHao is treated as an already-granted
    /// purchase. A goodsCode that differs from the returned item id is logged through XiuGaiZhiFuID
    /// and rejected; an unknown ZhuHao yields "0" and so also mismatches. Both reject paths clear
    /// ZhuHao and go through FuShiB.
    /// </summary>
    public void MaoTaiCheng(string way, string _itemId, string _recept, string step)
    {
        if (string.IsNullOrEmpty(ZhuHao))
        {
            FlurryStatisticsGame.PurchaseInfoStep(_itemId, 14, false, "ChongFuFaJiang");
            ZhuHao = "";
            FuShiB(_itemId, "", JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("JinxCommonPopup_SimplePopup_GetPlayerInfoFail"));
            return;
        }
        if (GetgoodsCode(ZhuHao) != _itemId)
        {
            FlurryStatisticsGame.XiuGaiZhiFuID(ZhuHao, GetDefIDByCodeID(_itemId), _itemId);
            FlurryStatisticsGame.PurchaseInfoStep(_itemId, 14, false, "zuobi==");
            ZhuHao = "";
            FuShiB(_itemId, "", JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("DONT_CHEAT_ME"));
            return;
        }
        FlurryStatisticsGame.PurchaseInfoStep(_itemId, 14, true, _recept);

        string userId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        bool isSucs = false;
        JinxCommonPopup.jinxCommonPopupInstance.JuhuaShow(false);

        WWWForm uwrform = new WWWForm();
        List<CanShuData> canShuDatas = new List<CanShuData>();
        uwrform.AddField("user_id", userId);
        canShuDatas.Add(new CanShuData("user_id", userId));

        uwrform.AddField("tran_id", _recept);
        canShuDatas.Add(new CanShuData("tran_id", _recept));

        string nonceStr = SVJiaMiTool.GetRandon32string();
        uwrform.AddField("nonceStr", nonceStr);
        canShuDatas.Add(new CanShuData("nonceStr", nonceStr));

        string mry = SVJiaMiTool.GetMiYao20Mi(canShuDatas);
        uwrform.AddField("sign", mry);

        WWWMgr.instance.StartUWRPost(EncryptServiceImpl.sharedInstance.UrlGameServer + "/Jinx/servlet/getUserPayInfoServlet", uwrform, (www, pars) =>
        {
            isSucs = false;
            JinxCommonPopup.jinxCommonPopupInstance.JuhuaHide(false);

            string text = www.downloadHandler.text;

            if (GameGate.sharedInstance.CheckISZuoBiBao(text))
            {
                GameGate.sharedInstance.ShowYouCHEATme(ZuobiTypeEnum.ZuoBiBao.ToString());
            }
            else
            {
                JObject tongx = null;
                try
                {
                    tongx = JObject.Parse(text);
                    if (tongx["trans_id"] == null)
                    {
                        isSucs = true;
                    }
                    else if (string.IsNullOrEmpty(tongx["trans_id"].ToString()))
                    {
                        isSucs = true;
                    }
                }
                catch (Exception ex)
                {
                    FlurryStatisticsGame.PurchaseInfoStep(_itemId, 15, false, string.Format("catch:{0}", ex));
                    FuShiB(_itemId, "", JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("Game_Rebirth_Window_GetRankFail_Tips"));
                    return;
                }

                if (isSucs)
                {
                    FlurryStatisticsGame.PurchaseInfoStep(_itemId, 15, true);
                    MaoTaiCB(way, _itemId, _recept, step);
                }
                else
                {
                    FlurryStatisticsGame.PurchaseInfoStep(_itemId, 15, false, "text:" + text + "===_recept:" + _recept);
                    FuShiB(_itemId, "", "repeat order");
                }

            }
        }, (www, pars) =>
        {
            JinxCommonPopup.jinxCommonPopupInstance.JuhuaHide(false);
            FlurryStatisticsGame.PurchaseInfoStep(_itemId, 15, false, www.error);
            FuShiB(_itemId, "", www.error);
        }, null, 30);

    }


    /// <summary>
    /// Records a subscription expiry. "-99" means no change. Otherwise the text must parse as a
    /// date, or Convert.ToDateTime throws. An expiry later than the current server time is stored
    /// as its ticks; an expiry in the past stores 0.
    /// </summary>
    private void CheckSubscriptionSuccessCallBack(string times, string billingType)
    {
        if (times == "-99")
        {
            return;
        }
        long deletTime = 0;
        DateTime cishics = Convert.ToDateTime(times, JinxServerTimeServiceImpl.cultureInfo);
        long.TryParse(times, NumberStyles.None, JinxServerTimeServiceImpl.cultureInfo, out deletTime);
        DateTime sqshijian = new DateTime(FaLaoHuHang.JieFaLaoChang(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime()));
        if (cishics.Ticks > sqshijian.Ticks)
        {
            deletTime = cishics.Ticks;
        }
        else
        {
            deletTime = 0;
        }

        // A goods code of "0" means the product has no fee row, so that branch is skipped. Only
        // the first matching product receives the expiry, and character data is saved even when
        // none matches.
        string _price0_GoodCode = GetgoodsCode(Infinite_Power);
        string _price1_GoodCode = GetgoodsCode(Infinite_NoADsFreecoin);
        string _price2_GoodCode = GetgoodsCode(Infinite_NoADsRebirth);

        string _goodCode = GetgoodsCode(subscription_type0);

        if (_price0_GoodCode != "0" && billingType == _price0_GoodCode)
        {
            JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetDefaultCharacter().IsFreePowerDeletTime = deletTime;
        }
        else if (_price1_GoodCode != "0" && billingType == _price1_GoodCode)
        {
            JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetDefaultCharacter().IsINNoADsInFreecoinDeletTime = deletTime;
        }
        else if (_price2_GoodCode != "0" && billingType == _price2_GoodCode)
        {
            JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetDefaultCharacter().IsINNoADsRebirthDeletTime = deletTime;
        }
        else if (_goodCode != "0" && billingType == _goodCode)
        {
            JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetDefaultCharacter().subscription_type0DeletTime = deletTime;
        }
        JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().SaveCharactersData(true);
    }
    /// <summary>
    /// int.Parse throws when the fee-table price text is not a plain integer.
    /// </summary>
    public int GetPriceForTestUnity(string _billID)
    {
        return int.Parse(GetDefPrice(_billID, "0"), JinxServerTimeServiceImpl.cultureInfo);
    }

    /// <summary>
    /// Same as GetPriceForTestUnity, but looks the row up by store goods code instead of
    /// purchasable id.
    /// </summary>
    public int GetPriceForServicePay(string _billID)
    {
        return int.Parse(GetDefPriceByCodeID(_billID, "0"), JinxServerTimeServiceImpl.cultureInfo);
    }

    /// <summary>
    /// off is the ratio of the limited price to the original price; if either price is not
    /// positive, defOff is used. Example with 60 and 48, so off is 0.8: Chinese gives "8", English
    /// and similar give "20", Spanish gives "0.80", Arabic gives "20%". The result fills {0} in the
    /// localized "CommonSaleOff" template.
    /// </summary>
    public string GetZheKouString(string originalItemID, string limitItemID, float defOff = 1.0f)
    {
        decimal originalPrice = GetPriceByGoodCode(originalItemID);
        decimal currentPrice = GetPriceByGoodCode(limitItemID);
        decimal off;
        if (originalPrice > 0 && currentPrice > 0)
        {
            off = currentPrice / originalPrice;
        }
        else
        {
            off = (decimal)defOff;
        }
        string result = "";
        switch (GameLanguageIP.sysLanguage)
        {
            case "Chinese":
            case "Chines":
            case "def_cn":
            case "ChineseTraditional":
                result = string.Format("{0}", (off * 10).ToString("0").Replace(".0", ""));
                break;
            case "Japanese":
            case "Korean":
            case "German":
            case "French":
            case "Portuguese":
            case "English":
            case "Vietnamese":
            case "Russian":
                result = string.Format("{0}", (int)((1 - off) * 100));
                break;
            case "Spanish":
                result = string.Format("{0:F2}", off);
                break;
            case "Arabic":
                result = string.Format("{0}%", (int)((1 - off) * 100));
                break;
            default:
                result = string.Format("{0}", off.ToString("0"));
                break;

        }
        return string.Format(JinxServerTimeServiceImpl.cultureInfo, JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("CommonSaleOff"), result);
    }

    #endregion







    /// <summary>
    /// 计费点是否可以用点卷购买
    /// </summary>
    /// <param name="zhiFuId"></param>
    /// <returns></returns>
    public bool CanUseDianQuanGouMai(string zhiFuId)
    {
        // When the game-side price is missing, GetLocalizedPriceString returns its default "0", so
        // the comparison below is against zero.
        int huafeijiage = IntTool.Parse(GetLocalizedPriceString(zhiFuId));

        string strQiaoyebi = JinxServiceFactory.SharedJinxServiceFactory().GetCurQiaoGeBiManager().GetQiaoYeBiC().LianHuaQingWenstr();
        string miyao = JinxServiceFactory.SharedJinxServiceFactory().GetCurQiaoGeBiManager().GetCurMiYAO();
        return (IntTool.Parse(strQiaoyebi.Replace(miyao, "")) >= huafeijiage);
    }



    /// <summary>
    /// Fee-table row by purchasable id; GetFeeByGoodCode below looks up by store goods code
    /// instead.
    /// </summary>
    public LocDBFeeCharging GetFee(string goodsType)
    {
        return LocDBFeeChargingOpt.instance.getFee(goodsType);
    }
    public LocDBFeeCharging GetFeeByGoodCode(string GoodCode)
    {
        return LocDBFeeChargingOpt.instance.getFeeByGoodsCode(GoodCode);
    }
}
