/*
 * Draws one card's detail panel: prices, immediate and daily reward amounts, buy or claim buttons
 * and a countdown. InitDetail stores the config and the owner's callbacks, subscribes
 * OnChangeKeLingQuTimes to claimable-count changes for that card id, then draws. CloseWindow must
 * be called to remove that subscription. The click handlers only forward to the owner's callbacks,
 * and the owner calls RefreshWindow(bool) again after a purchase or claim. Stored config strings
 * are read back with LianHuaQingWenstr, and the key from the data manager is removed before the
 * values are used.
 */
using System;
using UnityEngine;
using BrireRel;

public class YueKaDetailUIView : MonoBehaviour
{
    [SerializeField]
    private GameObject gobjBuyBtn;
    [SerializeField]
    private BuyButtonUIView gobjNormalBuyBtn;
    [SerializeField]
    private BuyButtonUIView DouZuanNormalBuyBtn;
    [SerializeField]
    private BuyButtonUIView gobjFirstBuyBtn;
    [SerializeField]
    private BuyButtonUIView DouZuanFirstBuyBtn;
    [SerializeField]
    private BuyButtonUIView gobjLingQuBtn;
    [SerializeField]
    private GameObject gobjGetMingTian;
    [SerializeField]
    private YueKaRewardUI labLingQuCount;
    [SerializeField]
    private YueKaRewardUI labLingQuHDCount;
    [SerializeField]
    private GameObject gobjDaoJiShi;
    [SerializeField]
    private DaoJishiTool daoJiShiTool;
    [SerializeField]
    private GameObject XTouXiang;
    [SerializeField]
    private NGUIAutoDuiqi WinDuiQI;

    [SerializeField]
    private YueKaRewardUI labDianQuanCount;
    [SerializeField]
    private YueKaRewardUI labHeiDongBiCount;
    [SerializeField]
    private YueKaRewardUI labDailyDianQuanCount;
    [SerializeField]
    private YueKaRewardUI labDailyHeiDongBiCount;

    [SerializeField]
    private GameObject NextBtn;
    [SerializeField]
    private GameObject NextBtnRedPoint;

    /// <summary>
    /// Public so the owning window can read ids and rewards from the view it receives in its
    /// callbacks.
    /// </summary>
    public YueKaConfig curYueKaConfig;


    private Action<YueKaDetailUIView> mClickBuyYueKa;
    private Action<YueKaDetailUIView> mClickLingQuBtn;
    private Action<YueKaState> mChangeYueKa;

    /// <summary>
    /// Fetched through the service factory on every access, not cached.
    /// </summary>
    private YueKaDataManager yueKaManager
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetYueKaDataManager();
        }
    }

    public void InitDetail(YueKaConfig config, Action<YueKaDetailUIView> ClickBuyYueKa, Action<YueKaDetailUIView> ClickLingQuBtn, Action<YueKaState> onClickNext)
    {
        this.curYueKaConfig = config;
        this.mClickBuyYueKa = ClickBuyYueKa;
        this.mClickLingQuBtn = ClickLingQuBtn;
        this.mChangeYueKa = onClickNext;
        YueKaDataManager.RegisterCurCanGetTimesEvent(config.YueKaId, OnChangeKeLingQuTimes, -1, true);

        RefreshWindow();
    }

    void RefreshWindow()
    {
        string _zhifuId = curYueKaConfig.YueKaZhiFuId.LianHuaQingWenstr().Replace(yueKaManager.GetConfigMiYao(), "");
        string _firstzhifuId = curYueKaConfig.YueKaFirstZhiFuId.LianHuaQingWenstr().Replace(yueKaManager.GetConfigMiYao(), "");
        gobjNormalBuyBtn.SetLabPrice(JinxBillingService.SharedJinxBillingService.GetLocalizedRMBPriceString(_zhifuId, "0"));
        this.DouZuanNormalBuyBtn.SetLabPrice(JinxBillingService.SharedJinxBillingService.GetLocalizedDouZuanPriceString(_zhifuId, "0"));
        gobjFirstBuyBtn.SetLabPrice(JinxBillingService.SharedJinxBillingService.GetLocalizedRMBPriceString(_firstzhifuId, "0"));
        // The first-purchase buttons show the first-purchase price and, through SetLabYuanJia, the
        // normal price next to it.
        gobjFirstBuyBtn.SetLabYuanJia(JinxBillingService.SharedJinxBillingService.GetLocalizedRMBPriceString(_zhifuId, "0"));
        this.DouZuanFirstBuyBtn.SetLabPrice(JinxBillingService.SharedJinxBillingService.GetLocalizedDouZuanPriceString(_firstzhifuId, "0"));
        this.DouZuanFirstBuyBtn.SetLabYuanJia(JinxBillingService.SharedJinxBillingService.GetLocalizedDouZuanPriceString(_zhifuId, "0"));

        labDianQuanCount.SetLabCount(curYueKaConfig.UiLiKeJiangLi);
        // The HD labels are reached with null-conditional calls. A zero amount hides a label
        // through SetLabCount.
        labHeiDongBiCount?.SetLabCount(curYueKaConfig.UiLiKeHDJiangLi);
        labDailyDianQuanCount.SetLabCount(curYueKaConfig.UiMeiRiJiangLi);
        labDailyHeiDongBiCount?.SetLabCount(curYueKaConfig.UiMeiRiHDJiangLi);

        // Claimable times are refreshed before the red point is decided. The call to
        // RefreshWindow(true) then draws the countdown on first display.
        yueKaManager.RefreshCanGetTimes();
        NextBtnRedPoint.SetActiveEx(yueKaManager.NeedShowNextBtnRedPoint(curYueKaConfig));

        RefreshWindow(true);
    }

    public void RefreshWindow(bool needRefreshDaoJiShi)
    {
        bool hasBuyYueKa = false;
        string _yiGouMai = yueKaManager.GetCurYiGouMaiYueKaId();
        if (!string.IsNullOrEmpty(_yiGouMai))
        {
            string miyao = yueKaManager.GetCurYiGouMaiYueKaIdMiYao();
            // The bought id is split on "_". It counts as bought only when its last segment parses
            // to 753, and an empty id counts as not bought.
            string[] arr = _yiGouMai.LianHuaQingWenstr().Replace(miyao, "").Split("_");
            if (IntTool.Parse(arr[arr.Length - 1]) == 753)
            {
                hasBuyYueKa = true;
            }
        }


        // The claim button and the next-day indicator are left to OnChangeKeLingQuTimes in this
        // branch.
        if (hasBuyYueKa)
        {
            XTouXiang.SetActiveEx(false);
            gobjBuyBtn.SetActiveEx(false);
            NextBtn.SetActiveEx(false);

            // Passing false, as after a daily claim, leaves a countdown that is already running
            // untouched.
            if (needRefreshDaoJiShi)
            {
                gobjDaoJiShi.SetActiveEx(true);
                string _goumaiDate = yueKaManager.GetGouMaiYueKaDate();
                string _miyao = yueKaManager.GetCurGouMaiYueKaDateMiYao();
                // The stored purchase ticks are truncated to midnight by .Date. With UiJianGeDays
                // 30, a purchase at 15:00 counts down to the midnight 30 days after that day, and
                // the countdown object hides when it ends.
                DateTime _goumaiDateTime = new DateTime(longTool.Parse(_goumaiDate.LianHuaQingWenstr().Replace(_miyao, ""))).Date;
                {
                    daoJiShiTool.enabled = true;
                    daoJiShiTool.StartRefreshDaoJiShi(_goumaiDateTime.AddDays(curYueKaConfig.UiJianGeDays), () =>
                    {
                        gobjDaoJiShi.SetActiveEx(false);
                    });
                    daoJiShiTool.gameObject.SetActive(true);
                }
            }
        }
        else
        {
            NextBtn.SetActiveEx(true);
            gobjBuyBtn.SetActiveEx(true);
            gobjLingQuBtn.SetActiveEx(false);
            gobjDaoJiShi.SetActiveEx(false);
            gobjGetMingTian.SetActiveEx(false);
        }

        // The count string has two "_" parts. The second must equal the count written twice, so 2
        // needs "22" and 0 needs "00". A mismatch becomes 999, which shows the normal-price
        // buttons.
        string[] _buyTimes = yueKaManager.GetCurGouMaiTimes(curYueKaConfig.YueKaId).LianHuaQingWenstr().Split("_");

        long _buyTime = longTool.Parse(_buyTimes[0]);
        if (string.Format("{0}{1}", _buyTime, _buyTime) != _buyTimes[1])
        {
            _buyTime = 999;
        }

        OnChangeBuyTimes(_buyTime);

        // Realigns the layout after the visibility changes above.
        WinDuiQI.ResetPosition();
    }

    /// <summary>
    /// Reports this card's state so the owner switches to the other panel, then clears the
    /// next-button red point for good.
    /// </summary>
    void ChangeToNext()
    {
        mChangeYueKa?.Invoke(curYueKaConfig.State);

        NextBtnRedPoint.SetActiveEx(false);
        yueKaManager.SetNeedShowNextBtnRedPoint(curYueKaConfig, false);
    }

    void ClickBuyYueKa()
    {
        mClickBuyYueKa?.Invoke(this);
    }

    void ClickLingQuBtn()
    {
        mClickLingQuBtn?.Invoke(this);
    }

    public void CloseWindow()
    {
        YueKaDataManager.UnregisterCurCanGetTimesEvent(curYueKaConfig.YueKaId, OnChangeKeLingQuTimes);
    }

    /// <summary>
    /// A positive count shows the claim button and hides the next-day indicator. The labels show
    /// count times daily amount, so 3 × 100 gives 300. A zero count hides the labels.
    /// </summary>
    void OnChangeKeLingQuTimes(int times)
    {
        bool _hasTimes = times > 0;
        gobjLingQuBtn.SetActiveEx(_hasTimes);
        gobjGetMingTian.SetActiveEx(!_hasTimes);
        labLingQuCount.SetLabCount(times * curYueKaConfig.UiMeiRiJiangLi);
        labLingQuHDCount?.SetLabCount(times * curYueKaConfig.UiMeiRiHDJiangLi);
    }

    /// <summary>
    /// A count of 0 shows the first-purchase buttons and a positive count shows the normal ones,
    /// each in RMB or DouZuan form according to IsPayForDouZuan. A negative count shows no buy
    /// button.
    /// </summary>
    void OnChangeBuyTimes(long times)
    {
        bool isPayForDouzuan = JinxBillingService.IsPayForDouZuan;
        gobjNormalBuyBtn.SetActiveEx(times > 0 && !isPayForDouzuan);
        this.DouZuanNormalBuyBtn.SetActiveEx(times > 0 && isPayForDouzuan);
        gobjFirstBuyBtn.SetActiveEx(times == 0 && !isPayForDouzuan);
        this.DouZuanFirstBuyBtn.SetActiveEx(times == 0 && isPayForDouzuan);
        XTouXiang.SetActiveEx(times == 0);
    }
}
