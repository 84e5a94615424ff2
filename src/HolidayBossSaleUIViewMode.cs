/*
 * Runs a holiday boss sale page with three kinds of paid gift packs (normal, daily, limited-time),
 * chest opening paid with a currency counted in units of 300, and a reward granted through an ad
 * with a cooldown. OnInit binds two bindable properties to view setters, sets up each item with a
 * click callback, and configures HeZiVM. Each purchase first calls YouDianDonxi, whose second
 * callback starts YouDianDonXiRMB instead. Both success paths check the returned id before calling
 * the matching ...Func method, which records the purchase and opens the chest-playing UI. Chest
 * opening deducts currency, rolls 4 rewards per chest, merges them by type and saves user data
 * once.
 */
using System.Collections;
using System.Collections.Generic;
using BrireRel;
using UnityEngine;
using DG.Tweening;

public class HolidayBossSaleUIViewMode : HolidayBossPageViewModeBase<HolidayBossSaleUIView>
{
    [SerializeField] private WeiLaiHeZiUIViewModel HeZiVM;
    [SerializeField] private List<HolidayBossSaleItem> NormalSaleList;
    [SerializeField] private List<HolidayBossLimitSaleItem> LimitSaleList;
    [SerializeField] private HolidayBossDailySaleItem DailySale;
    /// <summary>
    /// Holds the remaining ad count shown by the view through SetShengYuAdTimes. Only
    /// OnFinishDaoJiShi inside RefreshAdButton writes it.
    /// </summary>
    private BindableProperty<int> mAdTimes = new BindableProperty<int>(true);
    /// <summary>
    /// Cost shown on the open-all button. Only RefreshOpenAllCost writes it, with the same formula
    /// that OpenChest uses for OpenAll.
    /// </summary>
    private BindableProperty<int> mOpenAllCost = new BindableProperty<int>(true);
    /// <summary>
    /// Switches between open-all and open-ten modes. It starts false, so the page first shows the
    /// open-ten button.
    /// </summary>
    private bool mIsLianChou = false;
    protected override void OnInit()
    {
        // The events are bound before any Value is written, so every later change to these
        // properties reaches the view.
        mAdTimes.AddEvent(mUIView.SetShengYuAdTimes);
        mOpenAllCost.AddEvent(mUIView.SetOpenAllCost);
        InitNormalSaleList();
        InitDailySaleList();
        InitLimitSaleList();
        // Applies the starting mode, so the fast toggle and open-all are hidden and open-ten is
        // shown.
        SetLianChouMode(mIsLianChou);
        mUIView.SetFreeChestStatus(mDataService.GetHaveFreeChest());
        // These match OpenChest's price of 300 per chest: one chest costs 300 and ten cost 3000.
        mUIView.SetOpenOnceCost(300);
        mUIView.SetOpenTenCost(3000);
        //是否有免费次数显示小红点
        mManager.ShowSaleYeQianRedPoint(mDataService.GetHaveFreeChest());
        //设置福利礼包回调
        HeZiVM.SetCunQianGuanConfig(mDataService.GetCunQianGuanConfig());
        // HeZiVM closes through the manager's popup handler, and a reward from it refreshes the
        // coin label.
        HeZiVM.SetOnCloseHeZiPopup(mManager.OnClosePopupWindow);
        HeZiVM.SetOnGetRewardSuccess(()=> { mManager.RefreshNewYearCoinCountLab(true); });
        HeZiVM.SetHeZiRewardGetWay("GongChangSalePageUIViewModel");
        HeZiVM.ShowView();
    }

    /// <summary>
    /// 显示按钮上的消耗（改成随着倍数消耗发生变化）
    /// </summary>
    /// <param name="ownCount"></param>
    public void RefreshOpenAllCost(int ownCount)
    {
        // Rounds down to a multiple of 300, with a floor of 300. For example, ownCount 950 gives
        // 950/300 = 3, so the cost is 900; ownCount 100 gives 0, raised to 1, so the cost is 300.
        mOpenAllCost.Value = Mathf.Max(ownCount / 300, 1) *
                           300;
    }

    protected override void OnShowing()
    {
        base.OnShowing();
        // Passing true makes RefreshAdButton show the count and enable the button at once, with no
        // 5-second wait.
        RefreshAdButton(true);
    }

    #region 普通礼包
    private void InitNormalSaleList()
    {
        // The loop runs over the serialized items and reads configs by the same index, so
        // HolidayBossNormalSaleConfigs needs at least NormalSaleList.Count entries.
        for (int i = 0; i < NormalSaleList.Count; i++)
        {
            var curConfig = mDataService.HolidayBossNormalSaleConfigs[i];
            var curSaleItem = NormalSaleList[i];
            curSaleItem.SetOnClickBuyButton(ClickNormalSale);
            curSaleItem.InitItem(curConfig);
        }
    }

    private void ClickNormalSale(AbstHolidayBossSaleItem item)
    {
        // The first callback is the YouDianDonxi success path. The second, given dianQuanMsg,
        // starts a YouDianDonXiRMB purchase of the same RealMoneyId.
        JinxBillingService.SharedJinxBillingService.YouDianDonxi(item.CurConfig.RealMoneyId, (msg) =>
        {
            // Rewards are granted only when the returned id equals the requested RealMoneyId.
            // Otherwise both ids go to ShowYouCHEATme and nothing is granted.
            if (msg != item.CurConfig.RealMoneyId)
            {
                GameGate.sharedInstance.ShowYouCHEATme("DianQuanChengGongHuiDiao===" + item.CurConfig.RealMoneyId + "===" + msg);
                return;
            }
            FlurryStatisticsGame.GaoChengGGetReward(msg, "HolidayBossSaleUIViewMode", "ClickNormalSale");
            ClickNormalSaleFunc(item);
        }, (dianQuanMsg) =>
        {
            JinxBillingService.SharedJinxBillingService.YouDianDonXiRMB(item.CurConfig.RealMoneyId, (msg) =>
            {
                LocDBFeeCharging temp = LocDBFeeChargingOpt.instance.getFee(item.CurConfig.RealMoneyId);
                // Accepts the result only when a local fee record exists for the id and its
                // goodsCode equals the returned msg.
                if (temp == null || !temp.goodsCode.Equals(msg))
                {
                    GameGate.sharedInstance.ShowYouCHEATme("ChengGongHuiDiao===" + item.CurConfig.RealMoneyId + "===" + msg);
                    return;
                }
                FlurryStatisticsGame.GaoChengGGetReward(msg, "HolidayBossSaleUIViewMode", "ClickNormalSale");
                ClickNormalSaleFunc(item);
            }, PayFailed);
            // Runs right after the YouDianDonXiRMB request is started, not after it completes.
            FlurryStatisticsGame.PurchaseInfo(item.CurConfig.RealMoneyId,"HolidayBossSaleUIViewMode", "ClickNormalSale");
        });
    }

    private void ClickNormalSaleFunc(AbstHolidayBossSaleItem item)
    {
        // Normal packs set no buy limit, so their buttons stay enabled after a purchase.
        mDataService.AddBuySaleTimes(item.CurConfig.SaleID);
        mManager.OpenChestPlayingUI(item.CurConfig.SaleRewards, () =>
        {
            mManager.RefreshToolList();
            mManager.RefreshNewYearCoinCountLab(true);
        }, "HolidayBossSaleUIViewMode", "ClickNormalSale");
    }

    #endregion

    #region 每日特惠

    private void InitDailySaleList()
    {
        HolidayBossSaleConfig config = mDataService.HolidayBossDailySaleConfigs;
        DailySale.SetOnClickBuyButton(ClickDailySale);
        DailySale.InitItem(config);
        // The button is enabled only when the data service reports that today's daily pack can
        // still be bought.
        DailySale.RefreshBuyButton(mDataService.GetTodayDailySaleCanBuy(config.SaleID));
    }
    private void ClickDailySale(AbstHolidayBossSaleItem item)
    {
        JinxBillingService.SharedJinxBillingService.YouDianDonxi(item.CurConfig.RealMoneyId, (msg) =>
        {
            if (msg != item.CurConfig.RealMoneyId)
            {
                GameGate.sharedInstance.ShowYouCHEATme("DianQuanChengGongHuiDiao===" + item.CurConfig.RealMoneyId + "===" + msg);
                return;
            }
            FlurryStatisticsGame.GaoChengGGetReward(msg, "HolidayBossSaleUIViewMode", "ClickDailySale");
            ClickDailySaleFunc(item);
        }, (dianQuanMsg) =>
        {
            JinxBillingService.SharedJinxBillingService.YouDianDonXiRMB(item.CurConfig.RealMoneyId, (msg) =>
            {
                LocDBFeeCharging temp = LocDBFeeChargingOpt.instance.getFee(item.CurConfig.RealMoneyId);
                if (temp == null || !temp.goodsCode.Equals(msg))
                {
                    GameGate.sharedInstance.ShowYouCHEATme("ChengGongHuiDiao===" + item.CurConfig.RealMoneyId + "===" + msg);
                    return;
                }
                FlurryStatisticsGame.GaoChengGGetReward(msg, "HolidayBossSaleUIViewMode", "ClickDailySale");
                ClickDailySaleFunc(item);
            }, PayFailed);
            FlurryStatisticsGame.PurchaseInfo(item.CurConfig.RealMoneyId,"HolidayBossSaleUIViewMode", "ClickDailySale");
        });
    }

    private void ClickDailySaleFunc(AbstHolidayBossSaleItem item)
    {
        mDataService.AddBuySaleTimes(item.CurConfig.SaleID);
        // Records today's purchase and disables the button before the reward UI opens. It stays
        // disabled while that UI plays.
        mDataService.SetTodayDailySaleIsBuy(item.CurConfig.SaleID);
        item.RefreshBuyButton(false);
        mManager.OpenChestPlayingUI(item.CurConfig.SaleRewards, () =>
        {
            mManager.RefreshToolList();
            mManager.RefreshNewYearCoinCountLab(true);
        }, "HolidayBossSaleUIViewMode", "ClickDailySale");
    }

    #endregion

    #region 限时礼包

    //限时礼包
    private void InitLimitSaleList()
    {
        List<HolidayBossSaleConfig> limitSaleConfigs = mDataService.HolidayBossLimitSaleConfigs;
        var len = limitSaleConfigs.Count;
        // The loop length comes from the config list, so LimitSaleList needs at least as many
        // items as HolidayBossLimitSaleConfigs.
        for (int i = 0, imax = len; i < imax; i++)
        {
            HolidayBossLimitSaleItem curSaleItem = LimitSaleList[i];
            curSaleItem.SetOnClickBuyButton(ClickLimitSale);
            curSaleItem.InitItem(limitSaleConfigs[i]);
            // Items already bought start with their buy button disabled.
            curSaleItem.RefreshBuyButton(!mDataService.GetTimeLimitSaleIsBuy(limitSaleConfigs[i].SaleID));
        }
    }
    private void ClickLimitSale(AbstHolidayBossSaleItem item)
    {
        JinxBillingService.SharedJinxBillingService.YouDianDonxi(item.CurConfig.RealMoneyId, (msg) =>
         {
             if (msg != item.CurConfig.RealMoneyId)
             {
                 GameGate.sharedInstance.ShowYouCHEATme("DianQuanChengGongHuiDiao===" + item.CurConfig.RealMoneyId + "===" + msg);
                 return;
             }
             FlurryStatisticsGame.GaoChengGGetReward(msg, "HolidayBossSaleUIViewMode", "ClickLimitSale");
             ClickLimitSaleFunc(item);
         }, (dianQuanMsg) =>
         {
             JinxBillingService.SharedJinxBillingService.YouDianDonXiRMB(item.CurConfig.RealMoneyId, (msg) =>
             {
                 LocDBFeeCharging temp = LocDBFeeChargingOpt.instance.getFee(item.CurConfig.RealMoneyId);
                 if (temp == null || !temp.goodsCode.Equals(msg))
                 {
                     GameGate.sharedInstance.ShowYouCHEATme("ChengGongHuiDiao===" + item.CurConfig.RealMoneyId + "===" + msg);
                     return;
                 }
                 FlurryStatisticsGame.GaoChengGGetReward(msg, "HolidayBossSaleUIViewMode", "ClickLimitSale");
                 ClickLimitSaleFunc(item);
             }, PayFailed);
             FlurryStatisticsGame.PurchaseInfo(item.CurConfig.RealMoneyId,"HolidayBossSaleUIViewMode", "ClickLimitSale");
         });
    }

    private void ClickLimitSaleFunc(AbstHolidayBossSaleItem item)
    {
        mDataService.AddBuySaleTimes(item.CurConfig.SaleID);
        // Marks the limited pack as bought, which InitLimitSaleList reads next time to keep its
        // button disabled.
        mDataService.SetTimeLimitSaleIsBuy(item.CurConfig.SaleID, true);
        item.RefreshBuyButton(false);
        mManager.OpenChestPlayingUI(item.CurConfig.SaleRewards, () =>
        {
            mManager.RefreshToolList();
            mManager.RefreshNewYearCoinCountLab(true);
            // Checked only after the reward UI completes. The manager refreshes the limited sale
            // once every pack is sold out.
            if (mDataService.LimitSaleIsSoldOut())
            {
                mManager.RefreshLimitTimeSale();
            }
        }, "HolidayBossSaleUIViewMode", "ClickLimitSale");
    }


    #endregion

    /// <summary>
    /// 礼包购买失败
    /// </summary>
    /// <param name="msg"></param>
    private void PayFailed(string msg)
    {
    }
    /// <summary>
    /// 刷新页签上的小红点
    /// </summary>
    private void RefreshYeQianRedPoint()
    {
        // The stored ad count passes through JieFaLaoZheng before it is compared. The red point
        // shows when a free chest or any ad watch remains.
        var restAdTimes = FaLaoHuHang.JieFaLaoZheng(mDataService.GetShengYuAdTimes());
        mManager.ShowSaleYeQianRedPoint(mDataService.GetHaveFreeChest() || restAdTimes > 0);
    }

    #region 开宝箱

    private void SwitchLianChouMode()
    {
        // Flips the mode and reapplies it, so the buttons always match mIsLianChou.
        mIsLianChou = !mIsLianChou;
        SetLianChouMode(mIsLianChou);
    }

    private void SetLianChouMode(bool isLianChou)
    {
        // In lian chou mode the fast toggle and open-all are shown and open-ten is hidden;
        // otherwise the reverse.
        mUIView.ShowFastToggle(isLianChou);
        mUIView.ShowOpenAll(isLianChou);
        mUIView.ShowOpenTen(!isLianChou);
    }

    private void OpenOnce()
    {
        // Uses the daily free chest when one is available and otherwise pays for a single chest.
        OpenChest(mDataService.GetHaveFreeChest() ? OpenType.OpenFree : OpenType.OpenOnce);
    }

    private void OpenTen()
    {
        OpenChest(OpenType.OpenTen);
    }

    private void OpenAll()
    {
        OpenChest(OpenType.OpenAll);
    }

    private void OpenChest(OpenType openType)
    {
        // The switch below has no case for OpenOnce or OpenFree, so those keep this count of 1.
        int chestCount = 1;
        //特殊处理每日免费一次
        if (openType == OpenType.OpenFree)
        {
            // Checks again that the free chest is still available. If not, a tip is shown and the
            // method returns with no rewards.
            if (mDataService.GetHaveFreeChest())
            {
                mDataService.SetIsOpenedDailyChest();
                mUIView.SetFreeChestStatus(false);
                //刷新页签上的小红点
                RefreshYeQianRedPoint();
            }
            else
            {
                mManager.ShowSimpTipsByLocalKey("YR_DUIHUAN_TODAY");
                return;
            }
        }
        else
        {
            // The owned currency is read through NaCC and JieFaLaoZheng before any comparison.
            int ownChestCount = FaLaoHuHang.JieFaLaoZheng(mDataService.NaCC());
            switch (openType)
            {
                case OpenType.OpenTen:
                    chestCount = 10;
                    break;
                case OpenType.OpenAll:
                    // Same rule as RefreshOpenAllCost. Owning 950 gives 3 chests and a need of
                    // 900. Owning under 300 gives 1 chest, so the check below shows the not-enough
                    // tip.
                    chestCount = Mathf.Max(ownChestCount / 300, 1);
                    break;
            }
            // Each chest costs 300: OpenOnce needs 300, OpenTen needs 3000 and OpenAll needs the
            // largest affordable multiple.
            int needCount = chestCount * 300;
            if (needCount > ownChestCount)
            {
                mManager.ShowSimpTipsByLocalKey("HolidayDuiHuanEvent_NotChest");
                return;
            }
            // The negative amount is passed through JiaFaLao before ZengCC applies it. The coin
            // label is then refreshed.
            mDataService.ZengCC(FaLaoHuHang.JiaFaLao(-needCount), "HolidayBossSaleUIViewMode", "OpenChest");
            mManager.RefreshNewYearCoinCountLab(true);
        }
        // Four rolls per chest: one chest gives 4 rolls, ten chests give 40.
        int rewardCount = chestCount * 4;
        Dictionary<string, JinxReward> rewards = new Dictionary<string, JinxReward>();
        IList<JinxReward> rtplist =
            JinxServiceFactory.SharedJinxServiceFactory().GetJinxRewardService().GetChestProbability(this.mDataService.ChestName);
        int rtplistCount = rtplist.Count;
        for (int i = 0; i < rewardCount; i++)
        {
            //获取随机概率
            JinxReward curRandomReward = rtplist[RandomEx.ForLoopNext(0, rtplistCount)];
            // Merges rolls by rewardType. The first roll of a type stores a new JinxReward built
            // from the rolled entry, so later += changes that new object and leaves the rtplist
            // entry alone. For example, two rolls of one type worth 5 each become a single entry
            // worth 10.
            if (rewards.TryGetValue(curRandomReward.rewardType, out JinxReward temp))
            {
                temp.rewardCount += curRandomReward.rewardCount;
            }
            else
            {
                temp = new JinxReward(curRandomReward);
                rewards.Add(temp.rewardType, temp);
            }
        }
        foreach (var item in rewards)
        {
            // Collects every merged reward, saves user data once after all of them, and then shows
            // the reward window.
            JinxServiceFactory.SharedJinxServiceFactory().GetJinxRewardService().CollectRewardPure(item.Value, false, "HolidayBossSaleUIViewMode", "OpenChest");
        }
        JinxHttpClien.SharedJinxHttpClien().SaveUserData();
        mManager.ShowChestRewardWindow(rewards);
    }
    /// <summary>
    /// OpenFree is chosen only by OpenOnce, and only while a daily free chest is available.
    /// </summary>
    private enum OpenType
    {
        OpenOnce,
        OpenTen,
        OpenAll,
        OpenFree
    }

    #endregion

    #region 看广告免费得宝箱

    /// <summary>
    /// 点击广告按钮
    /// </summary>
    protected void ClickAdButton()
    {
        // The remaining ad count goes through JieFaLaoZheng. At zero, only the next-day popup is
        // shown.
        var restAdTimes = FaLaoHuHang.JieFaLaoZheng(mDataService.GetShengYuAdTimes());
        if (restAdTimes > 0)
        {
            // Both callbacks grant the same reward. The first grants it only after WatchAD's ad
            // reports success; the second grants it directly.
            JinxCommonPopup.jinxCommonPopupInstance.ShowGuangGaoJuanWindows(()=>
            {
                StartCoroutine(WatchAD(() =>
                {
                    mDataService.AddJinRiShengYuAdTimes();
                    List<JinxReward> reward = new List<JinxReward>();
                    reward.Add(new JinxReward() { rewardType = "JokerBossBombB4", rewardCount = 10 });
                    // For ints, Random.Range(1,10) returns 1 to 9, so the two entries total 11 to
                    // 19 JokerBossBombB4.
                    reward.Add(new JinxReward() { rewardType = "JokerBossBombB4", rewardCount = UnityEngine.Random.Range(1,10) });
                    RefreshYeQianRedPoint();
                    mManager.OpenChestPlayingUI(reward, () =>
                    {
                        mManager.RefreshToolList();
                        // After the reward UI, the button gets the 5-second delay, or the
                        // countdown to the next day if no ad watches remain.
                        RefreshAdButton(false);
                    }, "HolidayBossSaleUIViewMode", "ClickAdButton");
                }));
            },()=>
            {
                mDataService.AddJinRiShengYuAdTimes();
                List<JinxReward> reward = new List<JinxReward>();
                reward.Add(new JinxReward() { rewardType = "JokerBossBombB4", rewardCount = 10 });
                reward.Add(new JinxReward() { rewardType = "JokerBossBombB4", rewardCount = UnityEngine.Random.Range(1,10) });
                // Refreshes the red point after the ad count is incremented, so it reflects the
                // remaining watches.
                RefreshYeQianRedPoint();
                mManager.OpenChestPlayingUI(reward, () =>
                {
                    mManager.RefreshToolList();
                    RefreshAdButton(false);
                }, "HolidayBossSaleUIViewMode", "ClickAdButton");
            });
        }
        else
        {
            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupByLocalKey("YR_DUIHUAN_NEXTAY");
        }
    }
    /// <summary>
    /// 刷新按钮状态
    /// </summary>
    /// <param name="isInit">是否为初始化</param>
    private void RefreshAdButton(bool isInit)
    {
        // The only place that re-enables the ad button and pushes the current remaining count into
        // mAdTimes.
        void OnFinishDaoJiShi()
        {
            mUIView.SetCanClickAdButton(true);
            mAdTimes.Value = FaLaoHuHang.JieFaLaoZheng(mDataService.GetShengYuAdTimes());
        }
        // The button is disabled first and stays disabled until OnFinishDaoJiShi runs, either at
        // once or when the countdown ends.
        mUIView.SetCanClickAdButton(false);
        if (FaLaoHuHang.JieFaLaoZheng(mDataService.GetShengYuAdTimes()) > 0)
        {
            if (isInit == true)
            {
                OnFinishDaoJiShi();
            }
            else
            {
                //5s后可直接免费获得
                var endTime = new System.DateTime(FaLaoHuHang.JieFaLaoChang(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime()))
                    .AddSeconds(5);
                // The end time is the server time, passed through JieFaLaoChang and read as
                // DateTime ticks, plus 5 seconds.
                mUIView.SetAdDaoJiShi(endTime, OnFinishDaoJiShi);
            }
        }
        else
        {
            // With no ad watches left, the countdown runs to GetAdTomorrowEndTime, and then the
            // finish handler reloads the count.
            var dateTime = mDataService.GetAdTomorrowEndTime();
            mUIView.SetAdDaoJiShi(dateTime, OnFinishDaoJiShi);
        }
    }
    private IEnumerator WatchAD(System.Action SuccessCallBack)
    {
        // WatchAD freezes MyButton and shows JuhuaShow for ADwaitTime seconds, then undoes both
        // before showing the ad. SuccessCallBack runs on success, and null is passed as the second
        // callback.
        MyButton.isFreeze = true;
        JinxCommonPopup.jinxCommonPopupInstance.JuhuaShow();
        yield return new WaitForSeconds(SDKADTotalManager.ADwaitTime);
        JinxCommonPopup.jinxCommonPopupInstance.JuhuaHide();
        MyButton.isFreeze = false;
        SDKADTotalManager.sharedInstance.ShowAd(SuccessCallBack, null, ADWeiZhi.HuoDongXiTongDaily);
    }
    #endregion
}
