/*
 * Window that holds the YueKa and JiKa detail panels and shows one of them at a time. ShowWindow
 * expects args in this order: an id to compare, a buy-success callback and a daily-claim callback.
 * Both panels are initialised with this window's handlers before one is chosen to show. A purchase
 * goes through the billing service; on a matching success the window hides, the rewards are shown,
 * then the window returns and the panel redraws. CloseWindow unsubscribes both panels and destroys
 * the window.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using BrireRel;

public class YueKaWindowManager : WindowManagerBase
{
    [SerializeField]
    private YueKaDetailUIView yueKaDetail;

    [SerializeField]
    private YueKaDetailUIView jiKaDetail;

    private YueKaDetailUIView curDetail;

    YueKaDataManager yueKaManager
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetYueKaDataManager();
        }
    }

    private System.Action<YueKaState> mBuySuccessCallback;
    private System.Action mOnLingQuMeiRiRewardSuccess;

    public override void ShowWindow(Action onCloseWindow, params object[] args)
    {
        base.ShowWindow(onCloseWindow, args);

        // Fewer than three args throws IndexOutOfRangeException, and args of the wrong type throw
        // InvalidCastException on the casts.
        string compareYueKaIdStr = args[0].ToString();
        mBuySuccessCallback = (System.Action<YueKaState>)args[1];
        mOnLingQuMeiRiRewardSuccess = (System.Action)args[2];

        yueKaDetail.InitDetail(yueKaManager.GetYueKaConfig(), ClickBuyYueKa, ClickLingQuBtn, ChangeToNext);
        yueKaDetail.SetActiveEx(false);
        jiKaDetail.InitDetail(yueKaManager.GetJiKaConfig(), ClickBuyYueKa, ClickLingQuBtn, ChangeToNext);
        jiKaDetail.SetActiveEx(false);

        YueKaConfig compareYueKa = yueKaManager.GetYueKaConfig(compareYueKaIdStr);
        // An unknown id or a JiKa card opens the JiKa panel, and any other state opens the YueKa
        // panel.
        if (compareYueKa == null || compareYueKa.State == YueKaState.JiKa)
        {
            curDetail = jiKaDetail;
        }
        else
        {
            curDetail = yueKaDetail;
        }

        curDetail.SetActiveEx(true);

    }

    /// <summary>
    /// A JiKa panel switches to YueKa and a YueKa panel switches to JiKa. For any other state the
    /// current panel is shown again.
    /// </summary>
    void ChangeToNext(YueKaState state)
    {
        curDetail.SetActiveEx(false);
        switch (state)
        {
            case YueKaState.JiKa:
                curDetail = yueKaDetail;
                break;
            case YueKaState.YueKa:
                curDetail = jiKaDetail;
                break;
        }
        curDetail.SetActiveEx(true);
    }

    void ClickBuyYueKa(YueKaDetailUIView detail)
    {

        // This is the same two-part count check as in the panel, but a mismatch here gives -1.
        // That leaves zhiFuId empty and the method returns without buying.
        string[] _buyTimes = yueKaManager.GetCurGouMaiTimes(detail.curYueKaConfig.YueKaId).LianHuaQingWenstr().Split("_");

        long _buyTime = longTool.Parse(_buyTimes[0]);
        string zhiFuId = "";
        if (string.Format("{0}{1}", _buyTime, _buyTime) != _buyTimes[1])
        {
            _buyTime = -1;
        }

        if (_buyTime > 0)
        {
            zhiFuId = detail.curYueKaConfig.YueKaZhiFuId.LianHuaQingWenstr().Replace(yueKaManager.GetConfigMiYao(), "");
        }
        else if (_buyTime == 0)
        {
            zhiFuId = detail.curYueKaConfig.YueKaFirstZhiFuId.LianHuaQingWenstr().Replace(yueKaManager.GetConfigMiYao(), "");
        }


        if (string.IsNullOrEmpty(zhiFuId))
        {
            return;
        }

        // Rewards are granted only when a fee record exists for zhiFuId and its goodsCode equals
        // the returned msg. Otherwise ShowYouCHEATme receives both ids and nothing is granted.
        JinxBillingService.SharedJinxBillingService.YouDianDonXiRMB(zhiFuId, (string msg) => {
            LocDBFeeCharging _fee = LocDBFeeChargingOpt.instance.getFee(zhiFuId);
            if(_fee == null || !_fee.goodsCode.Equals(msg))
            {
                GameGate.sharedInstance.ShowYouCHEATme("ChengGongHuiDiao==="+ zhiFuId + "==="+ msg);
                return;
            }

            FlurryStatisticsGame.GaoChengGGetReward(msg, "YueKaWindowManager", "ClickBuyYueKa");
            this.gameObject.SetActive(false);

            string _yuekaId = detail.curYueKaConfig.YueKaId.LianHuaQingWenstr().Replace(yueKaManager.GetConfigMiYao(), "");
            // The purchase count is raised before the reward page opens.
            yueKaManager.AddCurGouMaiTimes(detail.curYueKaConfig.YueKaId);

            string _libao = detail.curYueKaConfig.LiKeJiangLi.LianHuaQingWenstr().Replace(yueKaManager.GetConfigMiYao(), "");
            string _hdlibao = detail.curYueKaConfig.LiKeHDJiangLi.LianHuaQingWenstr().Replace(yueKaManager.GetConfigMiYao(), "");
            List<JinxReward> rewardList = new List<JinxReward>();
            // The card id itself is granted with count 1, "q004" with the immediate amount, and
            // "CJHeiDongBi" only when its amount is positive.
            rewardList.Add(new JinxReward { rewardType = _yuekaId, rewardCount = 1 });

            rewardList.Add(new JinxReward { rewardType = "q004", rewardCount = IntTool.Parse(_libao) });
            int _hdlibaoCount = IntTool.Parse(_hdlibao);
            if(_hdlibaoCount > 0)
            {
                rewardList.Add(new JinxReward { rewardType = "CJHeiDongBi", rewardCount = _hdlibaoCount });
            }

            // _buyTime was captured before AddCurGouMaiTimes ran, so the first-purchase extras
            // depend on the count before this purchase. "JiKa_ZMoZu" also gets "a612".
            if (_buyTime == 0)
            {
                rewardList.Add(new JinxReward { rewardType = "a571", rewardCount = 1 });

                if (_yuekaId.Equals("JiKa_ZMoZu"))
                {

                    rewardList.Add(new JinxReward { rewardType = "a612", rewardCount = 1 });
                }
            }

            // After the reward page closes, the window reappears, the panel redraws including its
            // countdown, and the buy-success callback receives the card state.
            chestPlayingUIManager.chestPlayingUIManagerInstance.GetRewardListShowRewardPage(rewardList, () =>
            {
                this.gameObject.SetActive(true);
                detail.RefreshWindow(true);
                mBuySuccessCallback?.Invoke(detail.curYueKaConfig.State);
            }, null, GetRewardWay.Normal);
        },
        null);

        // Logged as soon as the purchase is requested, before the result callback runs.
        FlurryStatisticsGame.PurchaseInfo(zhiFuId, "YueKaWindowManager", "ClickBuyYueKa");

    }

    void ClickLingQuBtn(YueKaDetailUIView detail)
    {

        // The read-back value is the number of claimable days, and zero or less does nothing.
        int meiRiCanGet = IntTool.Parse(yueKaManager.CheckAndSaveCurLingQuTimes().LianHuaQingWenstr());


        if (meiRiCanGet > 0)
        {
            string _meiri = detail.curYueKaConfig.MeiRiJiangLi.LianHuaQingWenstr().Replace(yueKaManager.GetConfigMiYao(), "");
            string _hdmeiri = detail.curYueKaConfig.MeiRiHDJiangLi.LianHuaQingWenstr().Replace(yueKaManager.GetConfigMiYao(), "");

            int meiriCount = IntTool.Parse(_meiri);
            int _hdmeiriCount = IntTool.Parse(_hdmeiri);
            gameObject.SetActive(false);

            List<JinxReward> rewardList = new List<JinxReward>();
            // Amounts are multiplied by the claimable days, so 2 days × 100 gives 200.
            rewardList.Add(new JinxReward { rewardType = "q004", rewardCount = meiRiCanGet * meiriCount });
            if(_hdmeiriCount > 0)
            {
                rewardList.Add(new JinxReward { rewardType = "CJHeiDongBi", rewardCount = meiRiCanGet * _hdmeiriCount });
            }

            chestPlayingUIManager.chestPlayingUIManagerInstance.GetRewardListShowRewardPage(rewardList, () =>
            {
                this.gameObject.SetActive(true);
                this.mOnLingQuMeiRiRewardSuccess?.Invoke();
                // False keeps the running countdown instead of restarting it.
                detail.RefreshWindow(false);
            }, null, GetRewardWay.Normal);
        }
    }

    /// <summary>
    /// Both panels are unsubscribed from claimable-count events before this object is destroyed.
    /// </summary>
    public override void CloseWindow()
    {
        base.CloseWindow();
        yueKaDetail.CloseWindow();
        jiKaDetail.CloseWindow();
        Destroy(this.gameObject);
    }
}
