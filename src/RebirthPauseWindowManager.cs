/*
 * Loads a rebirth/pause window prefab chosen by game mode and battle mode, then drives it both as
 * a pause menu and as the revive offer after a failed run. IniteRebirthPausePefeb must run first,
 * because its load callback stores the view model that later calls use, registers the pause
 * buttons and leaves the window hidden. ShowRebirthPausePage with isPause false works out a
 * rebirth type from the country level, this round's encoded rebirth count and the ad-exemption
 * value. It then sets the diamond price and hands the view the free, diamond or ad callbacks. Each
 * path ends in Reborn, which restores play and records statistics, or in TimesUpNoRebirth or
 * QuitPause, which leave for the result page.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using BrireRel;
using Core.Kernel.Cipher;

public class RebirthPauseWindowManager : MonoBehaviour
{
    /// <summary>
    /// Parent under which AddChildEx places the prefab chosen in IniteRebirthPausePefeb.
    /// </summary>
    [SerializeField] Transform _tranRebirthPauseParent;
    /// <summary>
    /// Assigned only in the load callback of IniteRebirthPausePefeb. ShowRebirthPausePage,
    /// HideRebirthPausePage and every revive callback dereference it, so they need that callback to
    /// have run.
    /// </summary>
    private RebirthPauseBaseViewModel CurRebirthPauseViewBaseVM;
    GameObject gobjLoadingPage;


    #region 服务
    /// <summary>
    /// Each property in this region fetches its service or singleton again on every access instead
    /// of caching it, so each read uses whatever the factory returns at that moment.
    /// </summary>
    private AudioService mAudioService
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetAudioService();
        }
    }
    RoleDetailData CurRoleDetailData
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetDefaultCharacter();
        }
    }

    Player curPlay
    {
        get
        {
            return Player.sharedPlayer();
        }
    }

    GameStatisticsService CurGameStaticService
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService();
        }
    }

    GAMEPLAYMODE CurGamePlayMode
    {
        get
        {
            // Read anew on every use, so the mode branches in this class follow the statistics
            // service's current start mode.
            return CurGameStaticService.GetStartGameMode();
        }
    }

    GameBattleMode CurGameBattleModel
    {
        get
        {
            return CurGameStaticService.GetBattleModel();
        }
    }

    JinxUserInfoService CurUserinfo
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService();
        }
    }
    HuoBiDataService HuoBiDataService
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetHuoBiDataService();
        }
    }
    TimeService gmTime
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetTimeService() as TimeService;
        }
    }

    GameLevelModeStatisticsService m_GameLevelModeStatisticsService
    {
        get
        {
            return GameLevelModeStatisticsServiceImpl.SharedGameStatisticsService();
        }
    }

    QuaviRiaDataService mGameDataService {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService();
        }
    }

    GameBattleManager GetCurBattleManager
    {
        get
        {
            return GameBattleManager.instance;
        }
    }

    RenWuJianTingManager mRenWuJianTingManager
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetCurRenWuJianTingManager();
        }
    }
    #endregion

    /// <summary>
    /// Yields JiaFaLao(666) when the default character's IsINNoADsRebirth is set and JiaFaLao(0)
    /// otherwise. GetCurTypeAndFun and AddWatAdReviveTime compare its JieFaLaoZheng result with 666
    /// to decide whether ad types become Free and which statistics tag is logged.
    /// </summary>
    string MaiMianGuangAD
    {
        get
        {
            if (CurRoleDetailData.IsINNoADsRebirth)
            {
                return FaLaoHuHang.JiaFaLao(666);
            }
            else
            {
                return FaLaoHuHang.JiaFaLao(0);
            }
        }
    }

    /// <summary>
    /// Backing store for reliveDiamondCost. _md5_reliveDiamondCost holds MD5Ex.encrypt of the value
    /// last written through the property's setter.
    /// </summary>
    private string _reliveDiamondCost;
    string _md5_reliveDiamondCost = "";
    private string reliveDiamondCost
    {
        get
        {
            // Recomputes the hash of the current backing value and compares it with the one the
            // setter stored. A value changed without going through the setter fails this check,
            // and the read throws instead of returning it.
            if (!this._md5_reliveDiamondCost.Equals(MD5Ex.encrypt(_reliveDiamondCost)))
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }

            return _reliveDiamondCost;
        }

        set
        {
            _reliveDiamondCost = value;
            // The hash is refreshed together with the value; if only the value changed, the next
            // get would throw.
            this._md5_reliveDiamondCost = MD5Ex.encrypt(_reliveDiamondCost);
        }
    }
    /// <summary>
    /// This round's encoded rebirth count from the statistics service. Callers decode it with
    /// JieFaLaoZheng and compare the result with 9999, 1111, 2222 or 3333.
    /// </summary>
    string rebirthTime
    {
        get
        {
            return CurGameStaticService.GetRebirthTimeInThisRound();
        }
    }

    GameObject _gobjRebirthPauseWin;
    /// <summary>
    /// The getter has a side effect. When payment is possible and the time service reports that
    /// BUY_DIAMONDDAILY_DAY_KEY is past its last time, it resets the remaining daily-purchase count
    /// to eventGetDailyDiamondMaxTimes before returning true.
    /// </summary>
    private bool CanBuyDailyDimaond
    {
        get
        {
            //新增，商店没初始化时隐藏
            if (GameGate.sharedInstance.CanPay() && gmTime.IsAfterLastTime(JinxUserInfoServiceImpl.BUY_DIAMONDDAILY_DAY_KEY))
            {
                CurUserinfo.SetCanGetDailyDiamondTimes(JinxUserInfoServiceImpl.eventGetDailyDiamondMaxTimes);
                return true;
            }

            // Reached when the reset branch was not taken. The offer is still available while the
            // stored remaining count is above zero.
            if (CurUserinfo.GetCanGetDailyDiamondTimes() > 0)
            {
                return true;
            }

            return false;
        }
    }



    void Awake()
    {
        _reliveDiamondCost = "";
    }



    public void IniteRebirthPausePefeb()
    {
        string CurPerFebPath = "";
        // CHUNJIE and CHUNJIE_LAST choose by battle mode: BuLang, WenHaoXiangZi and GoodBadBuLang
        // get RebirthTime, BaZi and WuSuoPu get RebirthDaBa, and the rest get RebirthTravel. LIGHT
        // and DARK share RebirthDark, JINXEVENT uses RebirthEvent, and every other mode falls back
        // to RebirthTravel.
        switch (CurGamePlayMode)
        {
            case GAMEPLAYMODE.CHUNJIE:
            case GAMEPLAYMODE.CHUNJIE_LAST:
                if (CurGameBattleModel == GameBattleMode.BuLang || CurGameBattleModel == GameBattleMode.WenHaoXiangZi || CurGameBattleModel == GameBattleMode.GoodBadBuLang)
                {
                    CurPerFebPath = "UI/NewRebirth/RebirthTime";
                }
                else if (CurGameBattleModel == GameBattleMode.BaZi || CurGameBattleModel == GameBattleMode.WuSuoPu)
                {

                    CurPerFebPath = "UI/NewRebirth/RebirthDaBa";
                }
                else
                {
                    CurPerFebPath = "UI/NewRebirth/RebirthTravel";
                }
                break;
            case GAMEPLAYMODE.LIGHT:
            case GAMEPLAYMODE.DARK:
                CurPerFebPath = "UI/NewRebirth/RebirthDark";
                break;

            case GAMEPLAYMODE.JINXEVENT:
                CurPerFebPath = "UI/NewRebirth/RebirthEvent";
                break;

            default:
                CurPerFebPath = "UI/NewRebirth/RebirthTravel";
                break;
        }


        // The callback keeps the instance and its RebirthPauseBaseViewModel, activates it and
        // fills in its data. It then hides it again, so the window exists but stays hidden until
        // ShowRebirthPausePage.
        _tranRebirthPauseParent.AddChildEx(CurPerFebPath, delegate (GameObject obj)
        {

            _gobjRebirthPauseWin = obj;

            CurRebirthPauseViewBaseVM = _gobjRebirthPauseWin.GetComponent<RebirthPauseBaseViewModel>();
            CurRebirthPauseViewBaseVM.gameObject.SetActive(true);

            IniteAllData();
            // Passing false leaves banner ads untouched. The hide also refreshes the battle energy
            // slider.
            HideRebirthPausePage(false);
        });
    }


    /// ======================================================================
    private void IniteAllData()
    {
        // The window title comes from GetCurModelName for the current mode. InitePauseManager then
        // registers QuitPause and Resume with the pause window.
        CurRebirthPauseViewBaseVM.IniteRebirthPauseBaseViewModel(GetCurModelName(this.CurGamePlayMode),false);
        CurRebirthPauseViewBaseVM.InitLeiLiWindow();
        InitePauseManager();
    }
    

    private void IniteRebirthManage()
    {
        // Decoded once here. GetCurTypeAndFun, SetRebirthNeedDiamondMi and the price decoding
        // below all share this value.
        int RebirthTimes = FaLaoHuHang.JieFaLaoZheng(rebirthTime);
        // Picks the rebirth type from play mode, country level and RebirthTimes. Afterwards it
        // turns any ad-based type into Free when the ad-exemption value is 666.
        RebirthType GetCurTypeAndFun()
        {
            RebirthType CurType;
            // The current millisecond serves as an ID. It is passed to GetCurRenLeiLevel, and the
            // same "|"+ID suffix is removed from the JieFaLaoZi result before parsing, with
            // CountryLevel.A as the default. For example, at 347 ms the suffix "|347" is stripped.
            System.DateTime now = System.DateTime.Now;
            int ms = now.Millisecond;
            string ID = ms.ToString();
            CountryLevel curGameLevel = BrireRel.EnumGetter<CountryLevel>.GetEnum(FaLaoHuHang.JieFaLaoZi(CurUserinfo.GetCurRenLeiLevel(ID)).Replace("|" + ID, ""), CountryLevel.A);

            // In LIGHT and DARK, the 9999 branches give the same type as their else branches. In
            // effect, level A gives Dianmond for 1111 and DianmondAD otherwise, level B gives
            // Dianmond for 1111 and LowDianmondAD otherwise, and C and any other level give AD.
            switch (CurGamePlayMode)
            {
                case GAMEPLAYMODE.LIGHT:
                case GAMEPLAYMODE.DARK:

                    if (curGameLevel == CountryLevel.A)
                    {
                        if (RebirthTimes == 9999)
                        {
                            CurType = RebirthType.DianmondAD;
                        }
                        else if (RebirthTimes == 1111)
                        {
                            CurType = RebirthType.Dianmond;
                        }
                        else
                        {
                            CurType = RebirthType.DianmondAD;
                        }
                    }
                    else if (curGameLevel == CountryLevel.B)
                    {
                        if (RebirthTimes == 9999)
                        {
                            CurType = RebirthType.LowDianmondAD;
                        }
                        else if (RebirthTimes == 1111)
                        {
                            CurType = RebirthType.Dianmond;
                        }
                        else
                        {
                            CurType = RebirthType.LowDianmondAD;
                        }
                    }
                    else if (curGameLevel == CountryLevel.C)
                    {
                        CurType = RebirthType.AD;
                    }
                    else
                    {
                        CurType = RebirthType.AD;
                    }
                    break;



                // In HELLTTRAVEL, 2222 decides. Level A gives Dianmond for 2222 and DianmondAD
                // otherwise, level B gives Dianmond for 2222 and LowDianmondAD otherwise, and
                // other levels give AD.
                case GAMEPLAYMODE.HELLTTRAVEL:

                    if (curGameLevel == CountryLevel.A)
                    {
                        if (RebirthTimes == 2222)
                        {
                            CurType = RebirthType.Dianmond;
                        }
                        else
                        {
                            CurType = RebirthType.DianmondAD;
                        }
                    }
                    else if (curGameLevel == CountryLevel.B)
                    {
                        if (RebirthTimes == 2222)
                        {
                            CurType = RebirthType.Dianmond;
                        }
                        else
                        {
                            CurType = RebirthType.LowDianmondAD;
                        }
                    }
                    else if (curGameLevel == CountryLevel.C)
                    {
                        CurType = RebirthType.AD;
                    }
                    else
                    {
                        CurType = RebirthType.AD;
                    }
                    break;


                default:
                    // In level A with 9999, the free check compares the saved difficulty level
                    // with GetFirstRebirthFreeLimitLevel. For example, difficulty 3 with limit 5
                    // gives Free, and difficulty 6 gives DianmondAD.
                    if (curGameLevel == CountryLevel.A)
                    {
                        if (RebirthTimes == 9999)//免费用过
                        {
                            if (curPlay.ingamedatamanager.temporarySavePointDataManager.GetDifficultLevelForMonsterAndLevelShow() <= curPlay.ingamedatamanager.GetFirstRebirthFreeLimitLevel())
                            {
                                CurType = RebirthType.Free;//在关卡限制内
                            }
                            else
                            {
                                CurType = RebirthType.DianmondAD;//不在限制不在花费
                            }
                        }
                        else if (RebirthTimes == 1111)//钻石用过
                        {
                            CurType = RebirthType.DianmondAD;
                        }
                        else //看广告用过
                        {
                            CurType = RebirthType.Dianmond;
                        }
                    }
                    else if (curGameLevel == CountryLevel.B)
                    {
                        // Level B in the default modes gives AD for 9999 and LowDianmondAD for any
                        // other count.
                        if (RebirthTimes == 9999)
                        {
                            CurType = RebirthType.AD;
                        }
                        else
                        {
                            CurType = RebirthType.LowDianmondAD;
                        }
                    }
                    else if (curGameLevel == CountryLevel.C)
                    {
                        CurType = RebirthType.AD;
                    }
                    else
                    {
                        CurType = RebirthType.AD;
                    }
                    break;
            }

            // Only DianmondAD, LowDianmondAD and AD are affected by the 666 check. Free and
            // Dianmond pass through unchanged, so a diamond-only offer stays diamond-only.
            switch (CurType)
            {
                case RebirthType.DianmondAD:
                case RebirthType.LowDianmondAD:
                case RebirthType.AD:
                    if (FaLaoHuHang.JieFaLaoZheng(MaiMianGuangAD) == 666)
                    {//免除所有广告
                        CurType = RebirthType.Free;
                    }

                    break;

                default:

                    break;
            }

            return CurType;
        }


        void SetRebirthNeedDiamondMi()
        {
            // 9999 and 1111 set a price of 100 and 2222 sets 200. Any other count leaves
            // reliveDiamondCost as it was before this call.
            switch (RebirthTimes)
            {
                case 9999:
                case 1111:
                    reliveDiamondCost = FaLaoHuHang.JiaFaLao(100);
                    break;

                case 2222:
                    reliveDiamondCost = FaLaoHuHang.JiaFaLao(200);
                    break;

                default:
                    break;
            }
        }


        // The type is chosen first, then the price is written, and only then is reliveDiamondCost
        // read back, so the read sees the value just stored.
        RebirthType CurRebictRebirthType = GetCurTypeAndFun();
        SetRebirthNeedDiamondMi();
        // This local int shadows the string field of the same name. Only the decoded number goes
        // to the view.
        int _reliveDiamondCost = FaLaoHuHang.JieFaLaoZheng(reliveDiamondCost);
        // The tip passed to the view is the enum's name, such as "Dianmond", run through JiaFaLao.
        var CurWenXinTip = FaLaoHuHang.JiaFaLao(CurRebictRebirthType.ToString());



        // TimesUpNoRebirth is the third argument in every case. Free offers FreeRebirth, Dianmond
        // offers DiamondRebirth alone, LowDianmondAD offers diamond plus ad, and AD offers the ad
        // alone. DianmondAD reaches the default case, which offers both diamond and ad.
        switch (CurRebictRebirthType)
        {
            case RebirthType.Free:

                CurRebirthPauseViewBaseVM.IniteRebirthWindow(CurWenXinTip, _reliveDiamondCost, TimesUpNoRebirth, FreeRebirth, null);

                break;


            case RebirthType.Dianmond:

                CurRebirthPauseViewBaseVM.IniteRebirthWindow(CurWenXinTip, _reliveDiamondCost, TimesUpNoRebirth, DiamondRebirth, null);

                break;


            case RebirthType.LowDianmondAD:

                CurRebirthPauseViewBaseVM.IniteRebirthWindow(CurWenXinTip, _reliveDiamondCost, TimesUpNoRebirth, DiamondRebirth, ClickWatchADRebirthBth);

                break;

            case RebirthType.AD:

                CurRebirthPauseViewBaseVM.IniteRebirthWindow(CurWenXinTip, _reliveDiamondCost, TimesUpNoRebirth, ClickWatchADRebirthBth, null);

                break;



            default:

                CurRebirthPauseViewBaseVM.IniteRebirthWindow(CurWenXinTip, _reliveDiamondCost, TimesUpNoRebirth, DiamondRebirth, ClickWatchADRebirthBth);

                break;
        }
    }

    public void ShowRebirthPausePage(bool isPause,bool needShowBannerViewAd) {

        if (!isPause)
        {
            // Only the revive mode rebuilds the offer, so type and price are recalculated on every
            // show with isPause false. A pause show reuses whatever the view already holds.
            IniteRebirthManage();
        }

        if (needShowBannerViewAd)
        {
            SDKADTotalManager.sharedInstance.ShowBanner();
        }
            


        CurRebirthPauseViewBaseVM.SetisPauseOrRebirthWindow(isPause);

        CurRebirthPauseViewBaseVM.ShowView(true);
        // Showing hides the fever entry button. HideRebirthPausePage refreshes the energy slider
        // on the way back.
        GetCurBattleManager.HideFeverJinRuBth();
	}

    public void HideRebirthPausePage(bool needCloseBannerViewAd = false) {

        // The banner closes only when the caller asks. Calls made while the window is being set up
        // pass false, and Reborn, Resume and QuitPause pass true.
        if (needCloseBannerViewAd)
        {
            SDKADTotalManager.sharedInstance.CloseBannerViewAD();
        }

        CurRebirthPauseViewBaseVM.HideView();
        CurRebirthPauseViewBaseVM.HideDiamondPage();
        CurRebirthPauseViewBaseVM.HideLeiLiWindow();
        GetCurBattleManager.RefreshEnergySlider();
	}

    private void FreeRebirth()
    {
        FlurryStatisticsGame.Game_ReBirthe_detail("free");

        Reborn();
    }

    /// ==================广告复活相关=====================
    // 点击广告按钮
    void ClickWatchADRebirthBth()
    {
        // The countdown stops and the view hides before the ad popup opens. Each popup outcome
        // below either brings them back or moves on to a revive.
        CurRebirthPauseViewBaseVM.SetRebirthStartReduceTimeState(false);
        CurRebirthPauseViewBaseVM.HideView();

		// The first delegate restarts WatchAD, and the string delegate restores the view and
		// countdown. The second delegate and the last one revive at once through WatchADSuccess
		// with flags (true,false) and (false,true).
		JinxCommonPopup.jinxCommonPopupInstance.ShowGuangGaoJuanWindows(delegate () {
			// Stopping by name before starting keeps a repeated tap from running two WatchAD
			// coroutines at once. This works because WatchAD is always started by its string name.
			StopCoroutine("WatchAD");
			StartCoroutine("WatchAD");
		}, delegate () 
		{
			FlurryWatchAd(0, true,false);
			WatchADSuccess(true,false);
		},
		delegate (string msg) {
            CurRebirthPauseViewBaseVM.ShowView(true);
            CurRebirthPauseViewBaseVM.SetRebirthStartReduceTimeState(true);
            LoadingPageHide();
		},true,delegate(){
			FlurryWatchAd(0, false,true);
			WatchADSuccess(false,true);
		});
	}



    // 看广告
    IEnumerator WatchAD()
    {
        // MyButton stays frozen and the loading indicator stays up for
        // SDKADTotalManager.ADwaitTime seconds before the ad is requested.
        LoadingPageShow();
        MyButton.isFreeze = true;
        yield return new WaitForSeconds(SDKADTotalManager.ADwaitTime);
        MyButton.isFreeze = false;
        LoadingPageHide();

        int rebirthTime = FaLaoHuHang.JieFaLaoZheng(this.rebirthTime);
        // Decoded counts map to 9999→1, 1111→2 and 2222→3. Any other count keeps the initial 1,
        // and the result is passed to ShowAd.
        int index = 1;
        if (rebirthTime == 9999)
        {
            index = 1;
        }
        else if (rebirthTime == 1111)
        {
            index = 2;
        }
        else if (rebirthTime == 2222)
        {
            index = 3;
        }



        // Success revives through WatchADSuccess(false,false) and failure goes to WatchFail. The
        // ad placement comes from GetCurADWeiZhi, and the last delegate logs through
        // FlurryWatchAd.
        SDKADTotalManager.sharedInstance.ShowAd(() =>
        {
            WatchADSuccess(false,false);
        }
        , WatchFail, GetCurADWeiZhi(), index, delegate () {
            FlurryWatchAd(0, false,false);
        });
    }
	private void FlurryWatchAd(int step,bool ifAdCoin,bool ifNoAdPack)
	{
		/*观看广告记录*/
		int times = FaLaoHuHang.JieFaLaoZheng(this.rebirthTime);
		// Uses the same count mapping as WatchAD. The number fills the placeholder in the event
		// label.
		int count = 1;
		if (times == 9999)
			count = 1;
		else if (times == 1111)
			count = 2;
		else if (times == 2222)
			count = 3;
		FlurryStatisticsGame.FlurryWatchAd(step, string.Format("第{0}次战场复活", count),ifAdCoin,ifNoAdPack);
	}

	private void WatchADSuccess(bool ifAdCoin, bool ifNoAdPack)
    {
        FlurryWatchAd(0, ifAdCoin, ifNoAdPack);
        // Restarting by name means a second success before DelayWatchADReborn finishes replaces
        // the pending coroutine instead of queuing another.
        StopCoroutine("DelayWatchADReborn");
        StartCoroutine("DelayWatchADReborn");
    }
    /// <summary>
    /// 看广告失败
    /// </summary>
    /// <param name="Message">Message.</param>
    void WatchFail(string Message)
    {
        LoadingPageHide();
        // A decoded GetCanWatchADToday value in [8000, 8100) triggers the network popup. For
        // example, 8050 shows it and 8100 does not. The view and countdown are restored either
        // way.
        int i = FaLaoHuHang.JieFaLaoZheng(JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetCanWatchADToday());
        if (i >= 8000 && i < 8100)
        {
            //无网络
            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupCheckNetwork();
        }
            

        CurRebirthPauseViewBaseVM.ShowView(true);
        CurRebirthPauseViewBaseVM.SetRebirthStartReduceTimeState(true);
    }

    IEnumerator DelayWatchADReborn()
    {
        LoadingPageShow();

        MyButton.isFreeze = true;
        // MyButton stays frozen for 2 seconds under the loading indicator. The ad statistics and
        // the revive run only after that.
        yield return new WaitForSeconds(2);

        MyButton.isFreeze = false;
        LoadingPageHide();

        AddWatAdReviveTime();
        Reborn();
    }
    /// =================广告复活相关======================



	/// =================钻石复活相关======================
	private void DiamondRebirth() {
        int needUseDiamond = FaLaoHuHang.JieFaLaoZheng(reliveDiamondCost);
        // Uses a strict comparison, so a balance equal to the cost pays directly. When short, the
        // page hides and the daily diamond offer is shown if CanBuyDailyDimaond allows it (that
        // read may reset the daily count). Otherwise a sale for the shortfall is shown; for
        // example, cost 100 with balance 30 asks for 70.
        if (needUseDiamond > HuoBiDataService.GetDiamondCount())
        {
            LoadingPageHide();
            if (CanBuyDailyDimaond)
            {
                // 购买每日首次钻石
                HideRebirthPausePage(false);
                CurRebirthPauseViewBaseVM.IniteBuyDailyDianmondAndShow(BuyDiamondSuccessCallBack, BuyDiamondFailCallBack);
            }
            else
            {
                // 优惠书
                HideRebirthPausePage(false);
                CurRebirthPauseViewBaseVM.IniteBuyDiamondSaleAndShow(needUseDiamond - HuoBiDataService.GetDiamondCount(), BuyDiamondSuccessCallBack, BuyDiamondFailCallBack);
            }

            return;
		}
        else
        {
            HideRebirthPausePage(false);
            DiamondPaySuccess();
        }

    }
    
    void DiamondPaySuccess(string payType = "")
    {
        int needUseDiamond = FaLaoHuHang.JieFaLaoZheng(reliveDiamondCost);
        // The cost is passed negated, so a cost of 100 sends JiaFaLao(-100). Reborn runs only
        // after the diamond call and the four statistics calls.
        HuoBiDataService.JiaZuanB1Zheng(FaLaoHuHang.JiaFaLao(-needUseDiamond),"RebirthPauseWindowManager", "DiamondPaySuccess", true, true, true);
        FlurryStatisticsGame.Diamond_Use_Way_Rebirth(needUseDiamond);
        FlurryStatisticsGame.Game_ReBirthe_detail("diamond_" + needUseDiamond);
		FlurryStatisticsGame.Game_ReBirthe_detail_ForFever("diamond_" + needUseDiamond);
		FlurryStatisticsGame.Game_ReBirthe_detail_ForSecondTimePlay("diamond_" + needUseDiamond);
		Reborn();
    }

    public void BuyDiamondSuccessCallBack()
    {
        LoadingPageHide();
        // Re-enters DiamondRebirth, so the balance is checked again after the purchase. If it is
        // still short, the purchase offers appear again.
        DiamondRebirth(); 
    }

    public void BuyDiamondFailCallBack()
    {
        LoadingPageHide();
        // A failed purchase brings back the revive view and restarts its countdown.
        CurRebirthPauseViewBaseVM.ShowView(true);
        CurRebirthPauseViewBaseVM.SetRebirthStartReduceTimeState(true);
    }

    /// =================钻石复活相关======================


	/// 正常复活
	void Reborn()
    {
        switch (CurGamePlayMode)
        {
            // Only the CHUNJIE modes count a time-plus rebirth. WenHaoXiangZi, BuLang and
            // GoodBadBuLang also add their configured rebirth time through AddCJBattleT, and other
            // battle modes add none.
            case GAMEPLAYMODE.CHUNJIE:
            case GAMEPLAYMODE.CHUNJIE_LAST:
                curPlay.ingamedatamanager.AddCjTimePlusTimes();
                switch (CurGameBattleModel)
                {
                    case GameBattleMode.WenHaoXiangZi:
                        ToolManager.sharedToolManager.AddCJBattleT(curPlay.ingamedatamanager.mWenHaoXiangZiInGameConfig.GetHuoWenBattleAddShijianWhenRebirth(), false);
                        break;

                    case GameBattleMode.BuLang:
                        ToolManager.sharedToolManager.AddCJBattleT(curPlay.ingamedatamanager.mBuLangInGameConfig.GetHuoWenBattleAddShijianWhenRebirth(), false);
                        break;

                    case GameBattleMode.GoodBadBuLang:
                        ToolManager.sharedToolManager.AddCJBattleT(curPlay.ingamedatamanager.mGoodBadBuLangInGameConfig.GetHuoWenBattleAddShijianWhenRebirth(), false);
                        break;

                    default:
                        break;
                }
                break;

            default:
                break;
        }


        // Hides the page and closes the banner, posts the pause-move notification and raises the
        // rebirth KPI by 1. Outside the guide it also adds one rebirth to the task listener.
        HideRebirthPausePage(true);
        NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_LEVEL_TASK_PAUSE_MOVE_RE);
        TaskService.SharedTaskService.OnKPIChanged(TaskService.TARGET_TYPE_REBIRTH, 1);

        if (!Player.sharedPlayer().isGuide)
        {
            mRenWuJianTingManager.AddRebrithTimes(FaLaoHuHang.JiaFaLao(1));
        }

        mAudioService.StopAudio("SFX_Heartbeat");
        LoadingPageHide();
        curPlay.rebirthManager.Reberth(true);
        // rebirthTime is decoded below after RebirthInThisRound, so the count reflects whatever
        // that call stores.
        JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().RebirthInThisRound();

        int times = FaLaoHuHang.JieFaLaoZheng(rebirthTime);
        int count = 1;
        // Maps 1111→1, 2222→2 and 3333→3, while 9999 and every other value give 0. Outside the
        // guide the result goes to RefreshMaxRebrithTimes.
        switch (times)
        {
            case 1111:
                count = 1;
                break;
            case 2222:
                count = 2;
                break;
            case 3333:
                count = 3;
                break;
            case 9999:
                count = 0;
                break;
            default:
                count = 0;
                break;
        }

        if (!Player.sharedPlayer().isGuide)
        {
            mRenWuJianTingManager.RefreshMaxRebrithTimes(FaLaoHuHang.JiaFaLao(count));
        }

        curPlay.ingamedatamanager.CheckAddHuGanBuff();
    }

    /// <summary>
    /// 次数用了没有复活直接跳转结算
    /// </summary>
    void TimesUpNoRebirth() {

        HideRebirthPausePage(true);

		// Uses the same count mapping as Reborn. The result is reported with step 2 to the guide
		// statistics before leaving for the result page.
		int _twice = FaLaoHuHang.JieFaLaoZheng(this.rebirthTime);
		int TimesRebirth = 0;

		switch (_twice)
		{
			case 1111:
				TimesRebirth = 1;
				break;
			case 2222:
				TimesRebirth = 2;
				break;
			case 3333:
				TimesRebirth = 3;
				break;
			case 9999:
				TimesRebirth = 0;
				break;
			default:
				TimesRebirth = 0;
				break;
		}

		UpdateFirstBattleRebirthinfoFlurry(TimesRebirth, 2);

		NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_LEVEL_TASK_PAUSE_MOVE_RE);

        GoToResultPage();
    }

    void GoToResultPage()
    {
        NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_LEVEL_TASK_PAUSE_MOVE_RE);

        FlurryStatisticsGame.Game_ReBirthe();
        mAudioService.StopAudio("SFX_Heartbeat");
        // Time.timeScale is restored to 1 and the heartbeat sound is stopped before the result
        // page. QuitPause performs its own timeScale reset on its path.
        Time.timeScale = 1;
        curPlay.GoToReultPage();
    }

    void LoadingPageShow()
    {
        JinxCommonPopup.JuhuaShow();
    }

    void LoadingPageHide()
    {
        JinxCommonPopup.JuhuaHide();
    }


    void InitePauseManager() {
        // QuitPause goes first and Resume second; the pause window's buttons call them.
        CurRebirthPauseViewBaseVM.InitePauseWindowFun(QuitPause, Resume);
    }

    /// <summary>
    /// 暂停窗口恢复事件
    /// </summary>
    void Resume()
    {
		HideRebirthPausePage(true);

        // Restores the frame rate from DownAssetManager.ZhenLv before play resumes. It then
        // registers PauseWindowsForAndBack with QiXunADManager again.
        Application.targetFrameRate = DownAssetManager.ZhenLv;

        curPlay.ResumeGame();
		QiXunADManager.SetonClickAndBackBth(PauseWindowsForAndBack);
    }

    /// 退出暂停
    void QuitPause()
    {
        // Leaves through curPlay.GoToReultPage directly, without the Game_ReBirthe statistics and
        // heartbeat stop that GoToResultPage performs. Rebirth and all tools are stopped first.
        HideRebirthPausePage(true);
		NotificationCenter.DefaultCenter.PostNotification(this,JinXNotificationConstant.JINX_PREGAME_TOOL_ACTIVE_PANEL_HIDE);
		curPlay.StopRebirth();
		ToolManager.sharedToolManager.KillAllTool();
        Time.timeScale = 1;
        curPlay.GoToReultPage();
    }


    void PauseWindowsForAndBack()
    {
        GetCurBattleManager.GamePuaseForAndBackBth();
    }


    #region 次数复活原来固有次数
    /// <summary>
    /// 看广告复活统计
    /// </summary>
    void AddWatAdReviveTime()
    {
        // Logs the ad revive under DARK, LIGHT (the gold-city index), JINXEVENT (the newest event
        // id) or normal. The 666 ad-exemption value then chooses "not_ad" or "watch_ad" for three
        // detail logs.
        switch (CurGamePlayMode)
        {
            case GAMEPLAYMODE.DARK:
                FlurryStatisticsGame.WatchAD_Rebirth_FromDarkMode(m_GameLevelModeStatisticsService.GetDarkModeIndex(), true);
                break;
            case GAMEPLAYMODE.LIGHT:
                FlurryStatisticsGame.WatchAD_Rebirth_FromGoldCityMode(m_GameLevelModeStatisticsService.GetGoldCityModeIndex(), true);
                break;
            case GAMEPLAYMODE.JINXEVENT:
                FlurryStatisticsGame.WatchAD_Rebirth_FromEvent(JinxServiceFactory.SharedJinxServiceFactory().GetJinxEventService().GetNewStartEventInfo().id, true);
                break;
            default:
                FlurryStatisticsGame.WatchAD_Rebirth_FromNormal(true);
                break;
        }

        if (FaLaoHuHang.JieFaLaoZheng(MaiMianGuangAD) == 666)
        {
            FlurryStatisticsGame.Game_ReBirthe_detail("not_ad");
            FlurryStatisticsGame.Game_ReBirthe_detail_ForFever("not_ad");
            FlurryStatisticsGame.Game_ReBirthe_detail_ForSecondTimePlay("not_ad");
        }
        else
        {
            FlurryStatisticsGame.Game_ReBirthe_detail("watch_ad");
            FlurryStatisticsGame.Game_ReBirthe_detail_ForFever("watch_ad");
            FlurryStatisticsGame.Game_ReBirthe_detail_ForSecondTimePlay("watch_ad");
        }
    }

	/// <summary>
	/// 复活次数统计
	/// </summary>
	/// <param name="Times">复活次数</param>
	/// <param name="ClickDo">操作步骤，2：点击超时按钮</param>
	void UpdateFirstBattleRebirthinfoFlurry(int Times, int ClickDo)
	{
		// The first and third checks need opposite values of GetisSecondTimeStartGame, so at most
		// one of them reports. The isSecondTimePlayGame check is independent, so a call can report
		// twice.
		if(JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetisFirstTimeStartGame() == true
									&& JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetisSecondTimeStartGame() == false)
		{
			FlurryStatisticsGame.Guide_FirstFreeBattleRebirthInfo(Times, ClickDo, CurGamePlayMode);
		}
		//第二次的新手引导数据
		if (FlurryStatisticsGame.isSecondTimePlayGame)
		{
			FlurryStatisticsGame.Guide_SecondFreeBattleRebirthInfo(Times, ClickDo, CurGamePlayMode);
		}

		if (JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetisSecondTimeStartGame() && JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GettISFirstTimeClickEasyTravelGame())
		{
			FlurryStatisticsGame.Guide_FreeBattleRebirthInfo(Times, ClickDo, CurGamePlayMode);
		}
	}

    #endregion


    #region 
    ADWeiZhi GetCurADWeiZhi()
    {
        // DARK, JINXEVENT, EASYTTRAVEL, HELLTTRAVEL, JINBI_EVENT and the CHUNJIE modes each have
        // their own placement. TRAVEL, LIGHT and any other mode use NoramalRebirth.
        if (CurGamePlayMode == GAMEPLAYMODE.DARK)
        {
            return ADWeiZhi.DarkRebirth;
        }
        else if (CurGamePlayMode == GAMEPLAYMODE.JINXEVENT)
        {
            return ADWeiZhi.EventRebirth;
        }
        else if (CurGamePlayMode == GAMEPLAYMODE.EASYTTRAVEL)
        {
            return ADWeiZhi.EasyRebirth;
        }
        else if (CurGamePlayMode == GAMEPLAYMODE.HELLTTRAVEL)
        {
            return ADWeiZhi.HellRebirth;
        }
        else if (CurGamePlayMode == GAMEPLAYMODE.JINBI_EVENT)
        {
            return ADWeiZhi.JinBiRebirth;
        }
        else if (CurGamePlayMode == GAMEPLAYMODE.TRAVEL)
        {
            return ADWeiZhi.NoramalRebirth;
        }
        else if (CurGamePlayMode == GAMEPLAYMODE.CHUNJIE || CurGamePlayMode == GAMEPLAYMODE.CHUNJIE_LAST)
        {
            return ADWeiZhi.HuoDongRebirth;
        }
        else
        {
            return ADWeiZhi.NoramalRebirth;
        }
    }

    string GetCurModelName(GAMEPLAYMODE CurGamePlayMode)
    {
        // The parameter shadows the CurGamePlayMode property, so this switch follows the argument,
        // while the inner switch still reads CurGameBattleModel. LIGHT and DARK share "LEVELMODE",
        // and the travel modes join two language strings with "-".
        switch (CurGamePlayMode)
        {
            case GAMEPLAYMODE.LIGHT:
                return mGameDataService.GetLanguage("LEVELMODE");


            case GAMEPLAYMODE.DARK:
                return mGameDataService.GetLanguage("LEVELMODE");


            case GAMEPLAYMODE.EASYTTRAVEL:
                return mGameDataService.GetLanguage("ChooseGame_Windows_NormalButton_Title") + "-" + mGameDataService.GetLanguage("ModeName_Travel_Easy");


            case GAMEPLAYMODE.HELLTTRAVEL:
                return mGameDataService.GetLanguage("ChooseGame_Windows_NormalButton_Title") + "-" + mGameDataService.GetLanguage("ModeName_Travel_Hard");


            case GAMEPLAYMODE.JINXEVENT:
                return mGameDataService.GetLanguage("ResultPage_isEVENT_Tips");


            case GAMEPLAYMODE.TRAVEL:
                return mGameDataService.GetLanguage("ChooseGame_Windows_NormalButton_Title") + "-" + mGameDataService.GetLanguage("ModeName_Travel_Normal");


            case GAMEPLAYMODE.JINBI_EVENT:
                return mGameDataService.GetLanguage("CoinBattleName");



            case GAMEPLAYMODE.CHUNJIE:
            case GAMEPLAYMODE.RouGe:
            case GAMEPLAYMODE.CHUNJIE_LAST:
                // CHUNJIE, RouGe and CHUNJIE_LAST take the language key from their battle mode
                // config's GetJieSuanModelName. Unknown battle modes, like unknown play modes,
                // fall back to the easy travel title.
                switch (CurGameBattleModel)
                {
                    case GameBattleMode.BaZi:
                        return mGameDataService.GetLanguage(Player.sharedPlayer().ingamedatamanager.mDaBaInGameConfig.GetJieSuanModelName());

                    case GameBattleMode.WenHaoXiangZi:
                        return mGameDataService.GetLanguage(Player.sharedPlayer().ingamedatamanager.mWenHaoXiangZiInGameConfig.GetJieSuanModelName());

                    case GameBattleMode.BuLang:
                        return mGameDataService.GetLanguage(Player.sharedPlayer().ingamedatamanager.mBuLangInGameConfig.GetJieSuanModelName());

                    case GameBattleMode.GoodBadBuLang:
                        return mGameDataService.GetLanguage(Player.sharedPlayer().ingamedatamanager.mGoodBadBuLangInGameConfig.GetJieSuanModelName());

                    case GameBattleMode.WuSuoPu:
                        return mGameDataService.GetLanguage(Player.sharedPlayer().ingamedatamanager.mWuSuoPuInGameConfig.GetJieSuanModelName());

                    default:
                        return mGameDataService.GetLanguage("ChooseGame_Windows_NormalButton_Title") + "-" + mGameDataService.GetLanguage("ModeName_Travel_Easy");

                }


            default:
                return mGameDataService.GetLanguage("ChooseGame_Windows_NormalButton_Title") + "-" + mGameDataService.GetLanguage("ModeName_Travel_Easy");
        }
    }
	#endregion
}
