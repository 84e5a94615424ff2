/*
 * Turns the player's ad-coin recharge total into panel state. AutoRefreshData reads the total,
 * works out how many ad coins it can buy and writes three bindable properties. OnInite routes
 * their change events to the view's progress bar, red point and count label. ClickGetAdCoin spends
 * every whole unit of cost at once, shows the reward page and runs AutoRefreshData again when that
 * page closes. Cost and per-unit reward are kept in FaLaoHuHang.JiaFaLao form and are read back
 * with JieFaLaoZheng wherever arithmetic needs them.
 */
using System.Collections.Generic;
using UnityEngine;

public class AdCoinUIViewModel : BrireRel.ViewModeBase<AdCoinUIView>
{
    public static string mGetAdCoinCost = FaLaoHuHang.JiaFaLao(30);//30
    public string mGetAdCoinOnce = FaLaoHuHang.JiaFaLao(10);//10

    private BindableProperty<int> mRechargeAmount4AdCoin = new BindableProperty<int>(true, 0);
    private BindableProperty<bool> mCanGetAdCoin = new BindableProperty<bool>(true, false);
    private BindableProperty<int> mCanGetAdCoinCount = new BindableProperty<int>(true, 0);


    /// <summary>
    /// Built on first read and cached. If the lookup yields an empty string, the check fails again
    /// and the lookup repeats on the next read.
    /// </summary>
    private string mGetAdCoinCostMoneyString
    {
        get
        {
            if (string.IsNullOrEmpty(getAdCoinCostMoneyString))
                getAdCoinCostMoneyString = JinxBillingService.SharedJinxBillingService.GetLocalizedRMBPriceString("SALE_YUREN_COIN_1", FaLaoHuHang.JieFaLaoZi(mGetAdCoinCost));
            return getAdCoinCostMoneyString;
        }
    }
    private string getAdCoinCostMoneyString = "";

    public override void AutoRefreshData()
    {
        var rehargeAmout = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetRechargeAmount4AdCoin();

        var getAdCoinCostNum = FaLaoHuHang.JieFaLaoZheng(mGetAdCoinCost);

        var getAdCoinOnceNum = FaLaoHuHang.JieFaLaoZheng(mGetAdCoinOnce);

        // Integer division drops any partial unit. With a cost of 30, a per-unit reward of 10 and
        // a total of 75, 75 / 30 = 2 and the count is 20. A total below the cost gives 0, which
        // also turns the red point off.
        var canGetCount = (rehargeAmout / getAdCoinCostNum) * getAdCoinOnceNum;

        mRechargeAmount4AdCoin.Value = rehargeAmout;
        mCanGetAdCoin.Value = canGetCount > 0;
        mCanGetAdCoinCount.Value = canGetCount;
    }

    protected override void OnInite()
    {
        mRechargeAmount4AdCoin.AddEvent(OnChangeRechargeAmount4AdCoin);

        mCanGetAdCoin.AddEvent(mUIView.ShowRedPoint);

        mCanGetAdCoinCount.AddEvent(mUIView.SetCanGetCount);

        string str = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("HELL_GIRL_ADCoinTips");
        mUIView.SetGetAdCoinTips(string.Format(str, mGetAdCoinCostMoneyString, FaLaoHuHang.JieFaLaoZi(mGetAdCoinOnce)));
    }

    protected override void OnRest()
    {
    }

    private void OnChangeRechargeAmount4AdCoin(int beforValue)
    {
        var getAdCoinCostNum = FaLaoHuHang.JieFaLaoZheng(mGetAdCoinCost);

        // The bar is clamped to full: 15 against a cost of 30 gives 0.5, while 75 gives 2.5 and is
        // cut to 1.
        mUIView.SetJinDu(Mathf.Min((float)beforValue / getAdCoinCostNum , 1f));

        mUIView.SetJinDuLab("");
    }

    public void ClickGetAdCoin()
    {
        var rehargeAmout = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetRechargeAmount4AdCoin();

        var getAdCoinCostNum = FaLaoHuHang.JieFaLaoZheng(mGetAdCoinCost);

        if (rehargeAmout >= getAdCoinCostNum)
        {//累充够数
            var currCount = rehargeAmout / getAdCoinCostNum;//执行次数
            // Only the spent units are deducted, so 75 against a cost of 30 spends 60 and leaves
            // 15 toward the next unit.
            JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().AddRechargeAmount4AdCoin(-getAdCoinCostNum * currCount);

            var getAdCoinOnceNum = FaLaoHuHang.JieFaLaoZheng(mGetAdCoinOnce) * currCount;

            List<JinxReward> adCoinList = new List<JinxReward>
            {
                new JinxReward(){ rewardType = "NotAdCoin", rewardCount = getAdCoinOnceNum },
            };
            chestPlayingUIManager.chestPlayingUIManagerInstance.SetJinxDuplicateRewardlist(adCoinList);
            chestPlayingUIManager.chestPlayingUIManagerInstance.SetCloseChestPlayingUICallBack(AutoRefreshData);//奖励界面关闭刷新当前界面状态
            chestPlayingUIManager.chestPlayingUIManagerInstance.ShowRewardPage(null);
        }
        else
        {
           
            string TipsRate = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("ADLeiChongBuZu");  //"累充金额不足"
            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopup(TipsRate);
        }
    }


}
