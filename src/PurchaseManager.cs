/*
 * Generic base for store-specific payment components. Static entry points take a billing-point
 * type, turn it into a store goods code through the fee table, and forward it to the single shared
 * subclass instance. Results come back from the subclass through GeiHuaZihao, sometimes after
 * maotaiYanzhen's transaction-id and receipt check, and go to the callback stored by InitInstance.
 * InitInstance should run first, because until then results are invoked on nothing and no one
 * receives them.
 */
using System;
using UnityEngine;

/// <summary>
/// 支付 SDK 的统一基类（子类如 SDKUnityIAP 对接具体商店）。
/// JinxBillingService 通过静态方法发起购买、查价格：传入的是计费点类型（goodsType），
/// 按计费点表换成商店里的商品编号（goodsCode）再交给子类；子类的结果经 GeiHuaZihao / maotaiYanzhen
/// 回给 InitInstance 传入的回调 (是否成功, 支付方式, 商品编号, 交易号或错误码, 失败信息)。
/// </summary>
public abstract class PurchaseManager<T> : MonoBehaviour where T : PurchaseManager<T>
{
    /// <summary>
    /// Created on first access to shareInstance. Unity's overloaded == also treats a destroyed
    /// component as null, so in that case a fresh GameObject is built again.
    /// </summary>
    private static T _shareInstance;
    /// <summary>
    /// Static fields of a generic type are per closed type, so each subclass T has its own slot; a
    /// later InitInstance replaces the earlier callback.
    /// </summary>
    private static Action<bool, string, string, string, string> mPurchaseCallBack;

    public static T shareInstance
    {
        get
        {
            if (_shareInstance == null)
            {
                GameObject gobj = new GameObject(typeof(T).Name);
                DontDestroyOnLoad(gobj);
                _shareInstance = gobj.AddComponent<T>();
            }
            return _shareInstance;
        }
    }

    public static void InitInstance(Action<bool, string, string, string, string> purchaseCallBack)
    {
        // Stored before OnInitInstance, so anything the subclass reports during initialisation
        // already has a receiver.
        mPurchaseCallBack = purchaseCallBack;
        shareInstance.OnInitInstance();
    }

    public static void DoPurchase(string goodsType)
    {
        shareInstance.Log("DoPurchase===" + goodsType);
        shareInstance.Purchase(GetGoodsCode(goodsType));
    }

    public static void DoValidRenewal(string goodsCode, Action<string, string> callBack)
    {
        // Unlike the other entry points, this code goes straight to the subclass without the
        // fee-table lookup.
        shareInstance.DoValidRenewalNew(goodsCode, callBack);
    }

    public static string GetLocalPriceStr(string goodsType, string defVal)
    {
        string price = shareInstance.LocalPriceStr(GetGoodsCode(goodsType));
        // A null or empty store price falls back to defVal.
        return string.IsNullOrEmpty(price) ? defVal : price;
    }

    public static string GetIsoCurrency(string goodsType, string defVal)
    {
        string isoCode = shareInstance.IsoCurrency(GetGoodsCode(goodsType));
        return string.IsNullOrEmpty(isoCode) ? defVal : isoCode;
    }

    public static string GetIsoCurrencyByGoodCode(string goodsType)
    {
        // Same as GetIsoCurrency with an empty default; the argument is still mapped as a
        // billing-point type.
        return GetIsoCurrency(goodsType, "");
    }

    public static decimal GetLocalPrice2(string goodsType, decimal defVal = 0)
    {
        decimal price = shareInstance.LocalPrice2(GetGoodsCode(goodsType));
        // Subclasses signal an unknown price with a negative value: -1 returns defVal, while 0 is
        // returned as a real price.
        return price < 0 ? defVal : price;
    }

    //计费点表里没有这一行时，计费点类型本身就是商品编号
    private static string GetGoodsCode(string goodsType)
    {
        LocDBFeeCharging fee = LocDBFeeChargingOpt.instance.getFee(goodsType);
        return fee == null ? goodsType : fee.goodsCode;
    }

    /// <summary>
    /// 通知购买结果
    /// </summary>
    protected void GeiHuaZihao(bool isSuccess, string itemid, string msg, string failMsg)
    {
        Log("GeiHuaZihao===" + isSuccess + "===" + itemid + "===" + msg + "===" + failMsg);
        // PayWay comes from the subclass, so the receiver can tell which store produced the
        // result.
        mPurchaseCallBack?.Invoke(isSuccess, PayWay, itemid, msg, failMsg);
    }

    /// <summary>
    /// 商店已扣款后的收据验证：没有通过验证的收据（无交易号）不发货
    /// </summary>
    protected void maotaiYanzhen(string itemid, string transactionId, string receipt)
    {
        // Either value missing counts as invalid; the item is reported as failed with "-200" in
        // the msg slot.
        if (string.IsNullOrEmpty(transactionId) || string.IsNullOrEmpty(receipt))
        {
            GeiHuaZihao(false, itemid, "-200", "receipt invalid===productId:" + itemid);
            return;
        }
        // On success the transaction id fills the msg slot and failMsg is empty.
        GeiHuaZihao(true, itemid, transactionId, "");
    }

    protected abstract string PayWay { get; }

    protected abstract void OnInitInstance();

    protected abstract void Purchase(string itemid);

    protected abstract void RestorePurchases(string goodsType, Action<bool, string, string> CallBack);

    protected abstract void DoValidRenewalNew(string _itemId, Action<string, string> callBack);

    protected abstract string LocalPriceStr(string itemid);

    protected abstract string IsoCurrency(string itemid);

    protected abstract decimal LocalPrice2(string itemid);

    protected abstract void Log(object msg);
}
