/*
 * Shows a subscription offer with its localized price, runs the purchase through the billing
 * service and grants a reward once the purchase reports the expected product. InitSubscription has
 * to be called first, because it stores the callbacks and the window mode that every later step
 * reads. BuyMonthCard tries YouDianDonxi first, and its failure callback falls back to
 * YouDianDonXiRMB, which checks the returned code against the fee table. Each confirmed purchase
 * goes through GiveMonthCardReward, which opens the reward UI. When that UI closes,
 * CloseChestUIFunc runs the success callback and posts a notification, and in window mode the
 * object is destroyed right after the reward is shown.
 */
using UnityEngine;
using System;

public class JinxIosSubscriptionManager : MonoBehaviour
{
	[SerializeField]
	private GameObject GobjHidePannel;
	[SerializeField]
	private GameObject GobjClose;
	[SerializeField]
	private UILabel LabMonthCardPrice;


	private Action AndroidBackBthCallBack;
	private Action BuySuccessCallBack;
	private Action<string> BuyFailCallBack;

	private bool _isWindow;

	/// <summary>
	/// Read again from subscription_type0 on every access, so the price lookup, the purchase calls
	/// and the result checks all use the billing service's current value.
	/// </summary>
	private string IosSubscription_realmoneytype
    {
        get{
			return JinxBillingService.SharedJinxBillingService.subscription_type0;
		}
	}

	public void InitSubscription(bool IsWindow,Action CloseWindowSetReturnBtn, Action BuySuccess, Action<string> BuyFail)
	{
		AndroidBackBthCallBack = CloseWindowSetReturnBtn;
		BuySuccessCallBack = BuySuccess;
		BuyFailCallBack = BuyFail;
		_isWindow = IsWindow;

        // The label shows the localized price string followed by " / ".
        LabMonthCardPrice.text = JinxBillingService.SharedJinxBillingService.GetLocalizedPriceString(IosSubscription_realmoneytype, "45") + " / ";

		// The close button and the hide panel are visible only when the offer is opened as a
		// window.
		GobjClose.SetActive(IsWindow);
		GobjHidePannel.SetActive(IsWindow);
	}

	private void BuyMonthCard()
	{
        JinxBillingService.SharedJinxBillingService.YouDianDonxi(IosSubscription_realmoneytype, (msg) =>
        {
            // If the success message is not the product id, it is reported through ShowYouCHEATme
            // and no reward is given.
            if (msg != IosSubscription_realmoneytype)
            {
                GameGate.sharedInstance.ShowYouCHEATme("DianQuanChengGongHuiDiao===" + IosSubscription_realmoneytype + "===" + msg);
                return;
            }
            FlurryStatisticsGame.DianQuan_DianQuanZhiFu(IosSubscription_realmoneytype, "JinxIosSubscriptionManager", "BuyMonthCard");
            GiveMonthCardReward();
        }, (dianQuanMsg) =>
        {
            // Fallback purchase: its message must equal the goodsCode of the fee entry for this
            // product, and a missing entry or a mismatch is reported and routed to FailCallBack.
            JinxBillingService.SharedJinxBillingService.YouDianDonXiRMB(IosSubscription_realmoneytype, (msg) =>
            {
                LocDBFeeCharging _buyhair = LocDBFeeChargingOpt.instance.getFee(IosSubscription_realmoneytype);
                if (_buyhair == null || !_buyhair.goodsCode.Equals(msg))
                {
                    GameGate.sharedInstance.ShowYouCHEATme("ChengGongHuiDiao===" + IosSubscription_realmoneytype + "===" + msg);
                    FailCallBack();
                    return;
                }

                FlurryStatisticsGame.GaoChengGGetReward(msg, "JinxIosSubscriptionManager", "BuyMonthCard");
                GiveMonthCardReward();
            }, FailCallBack);
            // Logged right after the fallback purchase starts, while still inside the first call's
            // failure callback.
            FlurryStatisticsGame.PurchaseInfo(IosSubscription_realmoneytype, "JinxIosSubscriptionManager", "BuyMonthCard");
        });
    }

    private void GiveMonthCardReward()
    {
        // Always one unit of a fixed reward type, whichever purchase path succeeded.
        JinxReward _reward = new JinxReward()
        {
            rewardType = "a530",
            rewardCount = 1
        };
        chestPlayingUIManager.chestPlayingUIManagerInstance.ChestRwdShowNEW(_reward, CloseChestUIFunc, GetRewardWay.Normal);

        // The window closes as soon as the reward UI opens, so CloseWindow runs before
        // CloseChestUIFunc, which fires only when the reward UI closes.
        if (_isWindow)
        {
            CloseWindow();
        }
    }

    /// <summary>
    /// The default empty message lets this method serve as the Action&lt;string&gt; failure handler
    /// and also be called with no argument.
    /// </summary>
    private void FailCallBack(string msg = ""){
		if (BuyFailCallBack!=null)
		{
			BuyFailCallBack(msg);
		}
	}


	private void CloseChestUIFunc()
	{
        if (BuySuccessCallBack != null)
        {
            BuySuccessCallBack();
        }
        NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_HOME_CHECK_DINGYUE_ICON);
    }

    /// <summary>
    /// The back callback is cleared after it runs, so it fires at most once per object.
    /// </summary>
    private void CloseWindow(){
		if (AndroidBackBthCallBack !=null)
		{
			AndroidBackBthCallBack();
			AndroidBackBthCallBack = null;
		}
	    gameObject.SetActive(false);
	    GameObject.Destroy(gameObject); 
	}

	private void ShowYingSi()
	{
		Application.OpenURL(AppConstant.YinSiUrl);
	}
	
	private void ShowTiaoKuan()
	{
		Application.OpenURL(AppConstant.YongHuXieYiUrl);
	}
	private void ResumePurchase()
	{
	}
}
