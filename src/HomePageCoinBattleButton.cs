/*
 * Home page button for the coin battle mode, unlocked once the highest owned ZuoLuo level reaches
 * 4. While unlocked, it shows a progress bar of today's coins against the daily cap and a sweep
 * button. A normal click starts a coin battle only while today's coins are below the cap. The
 * sweep gives the remaining coins of the day at once, but only to players holding a particular
 * monthly card; players without that card are sent to the monthly card window. The coin counts
 * come from the statistics service as strings and are turned into ints through FaLaoHuHang before
 * any comparison.
 */
using BrireRel;
using UnityEngine;

/// <summary>
/// Coin battle mode homepage button
/// </summary>
public class HomePageCoinBattleButton : HomePageChooseModeUIBtnBase
{
    [SerializeField] private GameObject JinDuPaPa;
    [SerializeField] private BrireRel.UIJinDuTiaoView HuoBiJinDu;
    [SerializeField] private GameObject SaoDangBtn;
    
    private string _unlockPopTips;

    private GameStatisticsService gameStatistics =>
        JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService();

    private YueKaDataManager yueKaManager => JinxServiceFactory.SharedJinxServiceFactory().GetYueKaDataManager();

    public override bool isUnlock =>
        JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService().GetOwnMaxLevelZuoLuoMeiLi() >= UnlockEventAtk;

    private int UnlockEventAtk = 4;
    private string _unlockTips = "";

    /// <summary>
    /// Built once from two language keys and then cached. For Arabic the order of the two texts is
    /// swapped around the level number, e.g. "UNLOCK 4 TIPS" versus "TIPS 4 UNLOCK".
    /// </summary>
    protected override string unlockTips
    {
        get
        {
            if (string.IsNullOrEmpty(_unlockTips))
            {
                string unlock1 = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("UNLOCK");
                string unlock2 =
                    JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("DarkUnlock_BTH_TIPS");
                if (GameLanguageIP.isAR)
                {
                    _unlockTips = $"{unlock1} {UnlockEventAtk} {unlock2}";
                }
                else
                {
                    _unlockTips = $"{unlock2} {UnlockEventAtk} {unlock1}";
                }

            }

            return _unlockTips;
        }
    }

    /// <summary>
    /// Cached the same way. The bracketed hex codes are NGUI colour tags that colour the tip, the
    /// level number and the separator; the Arabic branch reverses the order of the parts.
    /// </summary>
    protected override string unlockPopTips
    {
        get
        {
            if (string.IsNullOrEmpty(_unlockPopTips))
            {
                string unLockTips =
                    JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("Event_UnlockTypeTips_WEAPONMAXLEVEL");
                string unlock = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("UNLOCK");

                if (GameLanguageIP.isAR)
                {
                    _unlockPopTips = string.Format("{0}[808080FF]  |  [FFE163FF]{1}[00F4FFFF] {2}", unlock,
                        UnlockEventAtk, unLockTips);
                }
                else
                {
                    _unlockPopTips = string.Format("[00F4FFFF]{0} [FFE163FF]{1}[808080FF]  |  [FFFFFFFF]{2}", unLockTips,
                        UnlockEventAtk, unlock);
                }
            }

            return _unlockPopTips;
        }
    }

    private string TodayGetCoinCount
    {
        get { return gameStatistics.GetTodayCoinBattleGetCoinCount(); }
    }

    private string DailyMax
    {
        get { return gameStatistics.GetDailyCoinBattleMaxGetCoinCount(); }
    }

    protected override void SetIsUnlockBtnUI()
    {
        base.SetIsUnlockBtnUI();

        JinDuPaPa.SetActiveEx(true);
        SaoDangBtn.SetActiveEx(true);
        HuoBiJinDu.DoShow();
        // The bar is refreshed every time the unlocked state is shown, so it reflects the latest
        // coin count.
        RefreshCurJinDu();
    }

    protected override void SetIsLockBtnUI()
    {
        base.SetIsLockBtnUI();
        JinDuPaPa.SetActiveEx(false);
        SaoDangBtn.SetActiveEx(false);
        HuoBiJinDu.DoHide();
    }

    #region quickleeping 扫当事件

    protected override void RealJumpToMode()
    {
        //When there is still an entry to play, enter the game
        int todayGetCoin = FaLaoHuHang.JieFaLaoZheng(TodayGetCoinCount);
        int dailyMaxGetCoin = FaLaoHuHang.JieFaLaoZheng(DailyMax);
        // With 300 of 500 coins collected the battle starts; at 500 of 500 the limit popup is
        // shown instead.
        if (todayGetCoin < dailyMaxGetCoin)
        {
            GameStarter.SharedGameStarter.StartCoinBattleMode();
        }
        else
        {
            // Prompt play limit
            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupByLocalKey("CoinBattleLimitTips");
        }
    }

    private void RefreshCurJinDu()
    {
        int todayGetCoin = FaLaoHuHang.JieFaLaoZheng(TodayGetCoinCount);
        int dailyMaxGetCoin = FaLaoHuHang.JieFaLaoZheng(DailyMax);

        // The displayed count is clamped to the cap, so 620 against 500 shows "500 / 500" and a
        // full slider rather than one past the end.
        if (todayGetCoin > dailyMaxGetCoin)
        {
            todayGetCoin = dailyMaxGetCoin;
        }

        HuoBiJinDu.SetSliderLab(string.Format("{0} / {1}", todayGetCoin, dailyMaxGetCoin));
        HuoBiJinDu.SetSlider((float)(todayGetCoin) / (float)(dailyMaxGetCoin));
    }

    private void OnClickSaoDangBtn()
    {
        if (!isUnlock)
        {
            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopup(unlockPopTips);
            return;
        }

        // Monthly card
        bool IsBuyMiYaoYueKa = false;
        // The purchased card id is run through LianHuaQingWenstr, the MiYao string is removed, and
        // the text is split on "_". The last segment, parsed as an int, identifies the card type.
        string curBuyYueKaId = JinxServiceFactory.SharedJinxServiceFactory().GetYueKaDataManager().GetCurYiGouMaiYueKaIdWhitoutTimesTiaoJian();
        if (!string.IsNullOrEmpty(curBuyYueKaId))
        {
            string yueKaMiYao = JinxServiceFactory.SharedJinxServiceFactory().GetYueKaDataManager().GetCurYiGouMaiYueKaIdMiYao();
            string[] curYueKaIdSplit = (curBuyYueKaId.LianHuaQingWenstr().Replace(yueKaMiYao, "").Split("_"));
            string temp = curYueKaIdSplit[curYueKaIdSplit.Length - 1];
            int moYao = temp.Parse();

            if (moYao == 753)// 753: Crazy monthly
            {
                IsBuyMiYaoYueKa = true;
            }
        }

        // Sweep with crazy monthly
        if (IsBuyMiYaoYueKa)
        {
            int todayGetCoin = FaLaoHuHang.JieFaLaoZheng(TodayGetCoinCount);
            int dailyMaxGetCoin = FaLaoHuHang.JieFaLaoZheng(DailyMax);
            // Only the coins still missing today are swept: with a cap of 500 and 300 collected,
            // dif is 200.
            int dif = dailyMaxGetCoin - todayGetCoin;

            if (dif > 0)
            {
                // Change the amount of coins that day
                JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService()
                    .AddTodayCoinBattleGetCoinCount(FaLaoHuHang.JiaFaLao(dif));

                float addRatio = JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetDefaultCharacter().AddZhanChangCoinBuff / 100f; //20 stands for 20%
                // The bonus is truncated toward zero: dif 200 with a buff of 20 gives 200 + 40 =
                // 240, and dif 7 with the same buff gives 7 + 1 = 8.
                int reward = dif + ((int)(dif * addRatio));

                if (JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetDefaultCharacter().IsGameOver3timeRewardNoAD)
                {
                    // When the character has this flag, the reward including the bonus is tripled,
                    // e.g. 240 becomes 720.
                    reward *= 3;
                }

                JinxReward jinxReward = new JinxReward
                {
                    rewardType = "q000",
                    rewardCount = reward
                };

                // Post-reward state refresh
                chestPlayingUIManager.chestPlayingUIManagerInstance.ChestRwdShowNEW(jinxReward, RefreshCurJinDu, GetRewardWay.Normal);
            }
            else
            {
                JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupByLocalKey("CoinBattleLimitTips");
            }
        }
        else
        {
            // Without the card the monthly card window opens; its close callback posts the
            // notification that makes the Android back button close views again.
            JinxCommonPopup.jinxCommonPopupInstance.ShowYueKaWindow("", null, null, () =>
            {
                NotificationCenter.DefaultCenter.PostNotification(this,
                    JinXNotificationConstant.SetAndroidBackBtnToCloseView);
            }, null);
        }
    }

    #endregion
}
