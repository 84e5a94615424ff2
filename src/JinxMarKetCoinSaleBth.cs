/*
 * One coin-pack button in the market. JinxMarketCoinSale fills its labels, sale data and
 * callbacks, then a click runs a two-stage purchase. YouDianDonxi is tried first, and its reply
 * must echo the requested realmoneytype. Its failure path falls back to YouDianDonXiRMB, whose
 * reply must match the goodsCode of the fee record. Both success paths end in BuySuccess4UI.
 */
using UnityEngine;
using System;

public class JinxMarKetCoinSaleBth : MonoBehaviour {
	[SerializeField]
	UILabel LabPrice;
	[SerializeField]
	UILabel LabYuanjia;
	[SerializeField]
	UILabel LabYuanCoinCount;
	[SerializeField]
	UILabel LabSongCoinCount;
	[SerializeField]
	GameObject ObjBuyButton;
	[SerializeField]
	GameObject ObjGotit;
	[SerializeField]
	GameObject ObjYuanjia;
	System.Action CloseChestUiCallBack;
    Action PaySuccessCallBack;
	JinxMarketSaleCoin CurSaleCoinData = null;

    AudioService mAudioService { get { return JinxServiceFactory.SharedJinxServiceFactory().GetAudioService(); } }


    /// <summary>
    /// When _isGot is true, the buy button and the original price are hidden and the got marker is
    /// shown.
    /// </summary>
    public void SetButtoninfo(string _price,string _Yuanjiaprice,bool _isGot)
	{
		this.SetPrice (_price);
		this.SetYuanjia (_Yuanjiaprice);
		ObjBuyButton.SetActive (!_isGot);
		ObjYuanjia.SetActive (!_isGot);
		ObjGotit.SetActive (_isGot);
	}
	public void SetPrice(string _price)
	{
		SetUILabelText (LabPrice, _price);
	}
	public void SetSaleCoinData(JinxMarketSaleCoin _SaleCoin)
	{
		CurSaleCoinData = _SaleCoin;
	}
	void SetYuanjia(string _price)
	{
		SetUILabelText (LabYuanjia, _price);
	}
	public void SetYuanCoinCount(int _coincount)
	{
		SetUILabelText (LabYuanCoinCount,_coincount.ToString());
	}
	public void SetSongCoinCount(int _coincount)
	{
		// A count of 50 shows as "+50".
		SetUILabelText(LabSongCoinCount,"+"+_coincount.ToString());
	}
	void SetUILabelText(UILabel _Lab,string _LabText)
	{
		// A label left unassigned in the inspector is skipped, not filled.
		if (_Lab != null)
		{
			_Lab.text = _LabText;
		}
	}
	/// <summary>
	/// Without sale data there is nothing to buy, so the pay-failed popup is shown instead.
	/// </summary>
	void OnClick()
	{
        if (CurSaleCoinData != null)
			ClickBuyButton ();
		else
			JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupPayFailed ();
	}
    void ClickBuyButton()
    {
        JinxBillingService.SharedJinxBillingService.YouDianDonxi(CurSaleCoinData.realmoneytype, (msg) =>
        {
            // A reply that differs from the requested type is reported through ShowYouCHEATme and
            // grants nothing.
            if (msg != CurSaleCoinData.realmoneytype)
            {
                GameGate.sharedInstance.ShowYouCHEATme("DianQuanChengGongHuiDiao===" + CurSaleCoinData.realmoneytype + "===" + msg);
            }
            else
            {
                FlurryStatisticsGame.DianQuan_DianQuanZhiFu(CurSaleCoinData.realmoneytype, "JinxMarKetCoinSaleBth", "ClickBuyButton");
                BuySuccess4UI();
            }
        }, (string dianQuanMsg = "") =>
         {
             // Fallback purchase path, reached through the first call's failure callback.
             JinxBillingService.SharedJinxBillingService.YouDianDonXiRMB(CurSaleCoinData.realmoneytype, (msg) =>
             {
                 // Both a missing fee record and a reply that differs from its goodsCode are
                 // reported and treated as a failed payment.
                 LocDBFeeCharging fee = LocDBFeeChargingOpt.instance.getFee(CurSaleCoinData.realmoneytype);
                 if (fee == null || !fee.goodsCode.Equals(msg))
                 {
                     GameGate.sharedInstance.ShowYouCHEATme("ChengGongHuiDiao===" + CurSaleCoinData.realmoneytype + "===" + msg);
                     PayFail();
                 }
                 else
                 {
                     FlurryStatisticsGame.GaoChengGGetReward(msg, "JinxMarKetCoinSaleBth", "ClickBuyButton");
                     BuySuccess4UI();
                 }
             }, PayFail);
             // Logged as soon as the fallback request is made, before its result arrives.
             FlurryStatisticsGame.PurchaseInfo(CurSaleCoinData.realmoneytype, "JinxMarKetCoinSaleBth", "ClickBuyButton");
         });
    }
    void PayFail(string payType = "")
    {
        JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupPayFailed();
    }
	public void SetCloseChestUiCallBack(System.Action CallBack)
	{		
		CloseChestUiCallBack = CallBack;
	}
    public void SetPaySuccessCallBack(System.Action CallBack)
    {
        PaySuccessCallBack = CallBack;
    }
    void BuySuccess4UI()//购买成功
    {
        

        ObjGotit.SetActive(true);
        ObjBuyButton.SetActive(false);
        ObjYuanjia.SetActive(false);
        if (this.PaySuccessCallBack != null)
        {
            this.PaySuccessCallBack();
            // Cleared after the first call, so a later success on this button does not fire it
            // again.
            this.PaySuccessCallBack = null;
        }
        mAudioService.PlaytAudio ("SFX_Buy_Succeed", 1f, false);
		JinxReward reward = new JinxReward ();
		reward.rewardType = "q000";
		// The reward is the base plus the bonus count, for example 100 + 20 = 120, under reward
		// type q000.
		reward.rewardCount = CurSaleCoinData.RewardCount + CurSaleCoinData.SongRewardCount;
		chestPlayingUIManager.chestPlayingUIManagerInstance.ChestRwdShowNEW (reward, CloseChestUiCallBack, GetRewardWay.Normal);
        // Records the pack as bought by CoinID; this is the flag JinxMarketCoinSale reads back to
        // show the got state.
        JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().SetCoinSaleIsBuy(CurSaleCoinData.CoinID,true);
        FlurryStatisticsGame.Coin_Get_Way_RMB(true, CurSaleCoinData.RewardCount + CurSaleCoinData.SongRewardCount);
		NotificationCenter.DefaultCenter.PostNotification (this, JinXNotificationConstant.JINX_ASSET_REFRESH);//金币钻石图标特技
	}
}
