/*
 * Runs the holiday sign window. On init it fills the unlock progress, countdown and button markers
 * from the holiday sign data service, then builds one day slot per reward config, keyed by day
 * index. A click on a sign button records today, checks whether a reward can be claimed and, after
 * the event has ended, first takes a make-up cost: diamonds for normal, blind-box coins for big. A
 * claim advances the day index, hides the window while the reward plays, then refreshes the
 * markers and shows it again. Hiding runs the close callback and destroys the window.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using BrireRel;

public class HolidaySignWindowUIViewModel : ViewModeBase<HolidaySignWindowUIView>
{
    /// <summary>
    /// Maps each config's DayIndex to its slot's view model. It is rebuilt in SetSignItems and used
    /// to find the slots for the current normal and big sign days.
    /// </summary>
    private Dictionary<int, HolidaySignItemUIViewModel> mSingleSignItems;
    /// <summary>
    /// Slot of the day whose normal reward is next. It is null when the service's current day index
    /// has no slot, because TryGetValue then writes the default.
    /// </summary>
    private HolidaySignItemUIViewModel mCurNormalSign;
    private HolidaySignItemUIViewModel mCurBigSign;

    private Action OnCloseWindow;

    private HolidaySignDataService mDataService
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetHolidaySignDataService();
        }
    }

    private int UnlockBigSignJiFenCost { get { return HolidaySignConfigService.GetUnlockBigSignJiFenCost(); } }
    private int CurTotalJiFen { get { return mDataService.GetTotalJiFen(); } }

    private List<HolidaySignRewardConfig> SignRewardConfigs { get { return mDataService.GetSignRewards(); } }

    #region View Base
    protected override void OnReadyShowView()
    {
        AlneNorADManager.SetonClickAndBackBth(HideView);
    }
    /// <summary>
    /// Runs the callback set by SetCloseWindowCallBack before destroying this GameObject, so a
    /// window is shown once and not reused after it hides.
    /// </summary>
    protected override void OnAfterHideView()
    {
        OnCloseWindow?.Invoke();
        GameObject.Destroy(gameObject);
    }
    #endregion

    public override void AutoRefreshData()
    {
    }

    protected override void OnInite()
    {            
        string content = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("HoliDaySign_UnlockBigSignTips");
        // The tip's placeholder receives GetTargetJiFen's price text, not a point count.
        mUIView.SetRechargeTitle(string.Format(JinxServerTimeServiceImpl.cultureInfo, content, GetTargetJiFen()));
            mUIView.ShowClock(true);
            mUIView.ShowNormalBuQian(false);
            mUIView.ShowBigBuQian(false);
            // When the countdown to the overall end time runs out, the clock hides and both
            // make-up cost markers appear. This matches the GetIsAllEnd branches in the click
            // handlers, which charge a cost.
            mUIView.SetDaoJiShi(HolidaySignConfigService.GetAllEndTime(), new Action(() =>
            {
                mUIView.ShowClock(false);
                mUIView.ShowNormalBuQian(true);
                mUIView.ShowBigBuQian(true);
            }));
        mUIView.SetRechargeAmount("");
        // Progress is total points over the unlock cost, capped at 1. For example, 40 of 100
        // points gives 0.4, and 150 of 100 gives 1.5, clamped to 1. The float cast avoids integer
        // division, which would give 0 for any total below the cost.
        float jindu = (CurTotalJiFen / (float)UnlockBigSignJiFenCost);
        if (jindu > 1)
        {
            jindu = 1;
        }
        mUIView.SetAmountJinDuSlider(jindu);

        mUIView.ShowBigSignButtonLock(!mDataService.GetIsUnlockBigSign());
        mUIView.ShowNormalButtonRedPoint(mDataService.GetCanGetNormalSignReward());
        mUIView.ShowBigButtonRedPoint(mDataService.GetCanGetBigSignReward());

        SetSignItems();
    }

    protected override void OnRest()
    {
    }

    #region 签到
    private void SetSignItems()
    {
        if (mSingleSignItems == null)
        {
            mSingleSignItems = new Dictionary<int, HolidaySignItemUIViewModel>();
        }
        mSingleSignItems.Clear();

        // The first grid child acts as the template. If there are fewer children than configs it
        // is cloned until they match; for example, 3 children and 7 configs makes 4 clones.
        // Children beyond the config count are hidden, not destroyed.
        int sourceCount = SignRewardConfigs.Count;
        int targetCount = mUIView.SignItemsParent.childCount;
        GameObject sourceItem = mUIView.SignItemsParent.GetChild(0).gameObject;
        for (int i = targetCount; i < sourceCount; i++)
        {
            GameObject.Instantiate(sourceItem, mUIView.SignItemsParent);
        }
        for (int i = 0, size = mUIView.SignItemsParent.childCount; i < size; i++)
        {
            if (i < sourceCount)
            {
                HolidaySignRewardConfig config = SignRewardConfigs[i];
                HolidaySignItemUIViewModel item = mUIView.SignItemsParent.GetChild(i).GetComponent<HolidaySignItemUIViewModel>();
                item.SetItem(config, mDataService.IsToday(config.DayIndex));
                // On duplicate DayIndex values the first slot keeps the key. Later slots still
                // display but cannot be found by day.
                if (!mSingleSignItems.ContainsKey(config.DayIndex))
                {
                    mSingleSignItems.Add(config.DayIndex, item);
                }
            }
            else
            {
                mUIView.SignItemsParent.GetChild(i).SetActiveEx(false);
            }
        }

        // The current-day pointers are resolved only after the map is filled, so they can find
        // their slots.
        RefreshCurNormalSign();
        RefreshCurBigSign();
    }

    private void RefreshCurNormalSign()
    {
        mSingleSignItems.TryGetValue(mDataService.GetCurNormalSignDayIndex(), out mCurNormalSign);
    }

    private void RefreshCurBigSign()
    {
        mSingleSignItems.TryGetValue(mDataService.GetCurBigSignDayIndex(), out mCurBigSign);
    }


    public void ClickNormalSign()
    {
        mDataService.SignToday();
        if (mDataService.GetCanGetNormalSignReward())
        {
            // After the event has ended, a normal claim becomes a make-up sign that needs enough
            // diamonds. The negated cost goes through FaLaoHuHang.JiaFaLao to the currency service
            // before the reward is given.
            if (mDataService.GetIsAllEnd())
            {
                int hasCoinCost = JinxServiceFactory.SharedJinxServiceFactory().GetHuoBiDataService().GetDiamondCount();
                int curCoinCost = HolidaySignConfigService.GetNormaoBuQianCost();
                if (hasCoinCost < curCoinCost)
                {
                    JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupByLocalKey("HolidaySign_ZuanShi_NotEnough");
                    return;
                }
                JinxServiceFactory.SharedJinxServiceFactory().GetHuoBiDataService().JiaZuanB1Zheng(FaLaoHuHang.JiaFaLao(-curCoinCost), "HolidaySignWindowUIViewModel", "ClickNormalSign", true, true, true);
                RealNormalSign();
            }
            else
            {
                RealNormalSign();
            }
        }
        else
        {
            // No claim is possible here. The message tells apart all days being done from today
            // already being signed.
            if (mDataService.GetIsNormalSignMax())
            {
                ShowSimpleTips("XmasQianDao_Complete");// 签到已全部完成
            }
            else
            {
                ShowSimpleTips("HoliDaySign_IsNormalSignToday");
            }
        }
    }

    private void RealNormalSign()
    {
        // The window hides while the chest display plays. Its callback refreshes the slot that was
        // current before AddNormalSignDayIndex, because mCurNormalSign has not moved yet. It then
        // moves the pointer to the new day, updates the red dot and shows the window again.
        mUIView.DoHide();
        mDataService.AddNormalSignDayIndex();
        chestPlayingUIManager.chestPlayingUIManagerInstance.ChestRwdShowNEW(mCurNormalSign.NormalReward, () =>
        {
            mCurNormalSign.RefrehsNormalSignStatue();
            RefreshCurNormalSign();
            mUIView.ShowNormalButtonRedPoint(mDataService.GetCanGetNormalSignReward());

            mUIView.DoShow();
        }, GetRewardWay.Normal);
    }

    public void ClickBigSign()
    {
        // A locked big sign shows the unlock tip with the price text and returns before any sign
        // is recorded.
        if (!mDataService.GetIsUnlockBigSign())
        {
            string content = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("HoliDaySign_UnlockBigSignTips");
            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopup(string.Format(JinxServerTimeServiceImpl.cultureInfo, content, GetTargetJiFen()));
            return;
        }

        mDataService.SignToday();
        if (mDataService.GetCanGetBigSignReward())
        {
            // After the event has ended, a big claim costs blind-box coins. The user ID must be
            // set and not "-1", because it is stripped from the stored count and appended to the
            // deduction text.
            if (mDataService.GetIsAllEnd())
            {
                string UserID = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
                // Runs only when reading the stored coin count throws. It hands ZhengHeBiMaoTai a
                // value built from 0 and the user ID, saves user data and shows GameGate's notice.
                void SetPlayerZuoBi()
                {
                    Debug.Log("作弊了:修改supercoin");
                    string ZuoBiEncryption = FaLaoHuHang.JiaFaLao($"{0}{UserID}");
                    JinxServiceFactory.SharedJinxServiceFactory().GetBlindBoxService().ZhengHeBiMaoTai(ZuoBiEncryption, "HolidaySignWindowUIViewModel", "ClickBigSignZuoBi", true);
                    JinxHttpClien.SharedJinxHttpClien().SaveUserData(false, false, null);
                    GameGate.sharedInstance.ShowYouCHEATme("XiuSuperCoinCount");
                }

                if (string.IsNullOrEmpty(UserID) || "-1".Equals(UserID))
                {
                    Debug.LogError("代码错误UDERID为空无法加密");
                    JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopup("Erro:108");
                    return;
                }
                try
                {
                    // The stored count is read back through FaLaoHuHang.JieFaLaoZi, the user ID is
                    // removed and the rest is parsed. For example, text "500" followed by the ID
                    // leaves "500", which parses to 500.
                    int CurPlayerCoin = IntTool.Parse(FaLaoHuHang.JieFaLaoZi(JinxServiceFactory.SharedJinxServiceFactory().GetBlindBoxService().HuoQuMangHYouCount()).Replace(UserID, ""));
                    int curCoinCost = HolidaySignConfigService.GetBigBuQianCost();
                    if (CurPlayerCoin >= curCoinCost)
                    {
                        // The deduction text is the negated cost followed by the user ID; for a
                        // cost of 30 it starts with "-30". The spend is logged to analytics before
                        // the reward runs.
                        string ZuoBiEncryption = FaLaoHuHang.JiaFaLao($"{-curCoinCost}{UserID}");
                        JinxServiceFactory.SharedJinxServiceFactory().GetBlindBoxService().ZhengHeBiMaoTai(ZuoBiEncryption, "HolidaySignWindowUIViewModel", "ClickBigSign", true);
                        FlurryStatisticsGame.SuperCoin_UseWay_SuperBox(curCoinCost, "HolidaySign");
                        RealBigSign();
                    }
                    else
                    {
                        JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupByLocalKey("HolidaySign_MangheCoin_NotEnough");
                    }
                }
                catch (Exception)
                {
                    // Any exception while reading or parsing the count goes to SetPlayerZuoBi, and
                    // nothing is charged.
                    SetPlayerZuoBi();
                }
            }
            else
            {
                RealBigSign();
            }
        }
        else
        {
            if (mDataService.GetIsBigSignMax())
            {
                ShowSimpleTips("XmasQianDao_Complete");// 签到已全部完成
            }
            else
            {
                ShowSimpleTips("HoliDaySign_IsBigSignToday");
            }
        }
    }

    private void RealBigSign()
    {
        // Follows the same hide, advance, reward and refresh order as RealNormalSign, using the
        // big reward and the big day index.
        mUIView.DoHide();
        mDataService.AddBigSignDayIndex();
        chestPlayingUIManager.chestPlayingUIManagerInstance.ChestRwdShowNEW(mCurBigSign.BigReward, () =>
        {
            mCurBigSign.RefreshBigSignStatue();
            RefreshCurBigSign();
            mUIView.ShowBigButtonRedPoint(mDataService.GetCanGetBigSignReward());

            mUIView.DoShow();
        }, GetRewardWay.Normal);
    }
    #endregion

    public void SetCloseWindowCallBack(Action OnCloseWindow)
    {
        this.OnCloseWindow = OnCloseWindow;
    }

    private void ShowSimpleTips(string key)
    {
        string tips = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage(key);
        JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopup(tips);
    }

    /// <summary>
    /// Builds the unlock price text by summing price times quantity over each good code. For
    /// example, prices 0.99 and 4.99 with quantities 1 and 2 give 10.97. A zero total returns the
    /// no-price tip. Otherwise the currency code of the first listed key is prefixed. KRW, JPY and
    /// CNY drop the fraction through an int cast, and other currencies keep two decimals, giving
    /// for example USD10.97.
    /// </summary>
    private string GetTargetJiFen()
    {
        Dictionary<string, int> dict = HolidaySignConfigService.GetUnlockBigSignJiFenSaleIds();
        decimal cost = 0;
        foreach (var item in dict)
        {
            cost += (JinxBillingService.SharedJinxBillingService.GetPriceByGoodCode(item.Key) * item.Value);
        }


        if (cost == 0)
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("GGplay_no_login_price_tips");
        }
        else
        {
            string text = "";
            string curCurrency = JinxBillingService.SharedJinxBillingService.GetIsoCurrencyByGoodCode(dict.ToList(x => x.Key, null)[0]);
            if (curCurrency.Equals("KRW") || curCurrency.Equals("JPY") || curCurrency.Equals("CNY"))
            {
                text = ((int)cost).ToString();
            }
            else
            {
                text = cost.ToString("f2");
            }
            return curCurrency + text;
        }

    }
}
