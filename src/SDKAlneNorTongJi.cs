/*
 * Holds statistics upload entry points that check the platform and return; initialTongJi only sets
 * a static flag once.
 */
using System.Collections.Generic;
using UnityEngine;

public class SDKAlneNorTongJi : MonoBehaviour
{
    private static bool isInit;
    public static void initialTongJi()
    {
        if (isInit)
        {
            return;
        }
        isInit = true;
    }

    //目前只支持 Android平台
    public static void AlneNorTongJiUploadLV(int level)
    {
        // Any platform other than Android returns here, and the level is not used further.
        if (Application.platform != RuntimePlatform.Android)
            return;

    }

    /// <summary>
    /// App需要传入以下参数
    /// contentId:        商品ID
    /// OrderID:   订单ID
    /// currencyAmount:   支付金额
    /// currency:         货币类型（人民币：¥）
    /// isSuccess:        订单状态（成功状态Success）
    /// </summary>
    public static void AlneNorUploadPurchase(string contentId, string OrderID, int currencyAmount, string currency, bool isSuccess)
    {
        if (Application.platform != RuntimePlatform.Android)
            return;

    }

    /// <summary>
    /// On every platform except the macOS editor this sets the init flag if needed and returns;
    /// eventName and list are not read.
    /// </summary>
    public static void AlneNorUploadEventLog(string eventName,List<string> list)
    {
        if (Application.platform != RuntimePlatform.OSXEditor)
        {
            if (!isInit)
            {
                initialTongJi();
            }
            return;
        }
        
    }


}
