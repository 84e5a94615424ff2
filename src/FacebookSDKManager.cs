/*
 * Formats tutorial-completion and purchase events as text and writes them to the Unity console.
 * Output starts only after InitFacebookSDKManager has set the init flag.
 */
using UnityEngine;

/// <summary>
/// Facebook 打点：新手引导完成、付费。工程里没有接入 Facebook SDK，打点写到控制台
/// </summary>
public class FacebookSDKManager : BaseSDKManager<FacebookSDKManager>
{
    private bool isInited = false;

    public void InitFacebookSDKManager()
    {
        isInited = true;
    }

    public void FBLogFinishGuide()
    {
        LogAppEvent("fb_mobile_tutorial_completion");
    }

    public void FBLogPurchase(float price, string currency, string itemId)
    {
        LogAppEvent(string.Format("fb_mobile_purchase price={0} currency={1} item={2}", price, currency, itemId));
    }

    private void LogAppEvent(string msg)
    {
        // Events logged before init are dropped, not queued.
        if (!isInited)
        {
            return;
        }
        Debug.Log("FacebookSDKManager===" + msg);
    }
}
