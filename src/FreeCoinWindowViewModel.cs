/*
 * Builds and runs the free-coin window. It adds up a coin reward from the player's owned weapons
 * by grade, hair items and equipment parts, animates that total, and pays it out at a multiplier
 * of 1 or 3, or through the guide path. AutoRefreshData fills each row and calls
 * RefreshFreeCoinCount, which stores the base total in freeCoinCount and pushes the buffed amounts
 * into BindableProperty fields wired to the view in OnInite. OnAfterShowView starts the
 * DelayTweenFreecoin coroutine and shows either the guide button or the normal controls, depending
 * on the flag set by BeforeShowSetValue. A countdown run from Update switches to the get state
 * when the next free-coin time arrives, and skipping it costs diamonds.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Newtonsoft.Json;
using BrireRel;
using JinXInferface;
using UnityEngine;

public class FreeCoinWindowViewModel : ViewModeBase<FreeCoinWindowView>
{
    /// <summary>
    /// Each row view gets an owned count and that count times the row's base price from
    /// AutoRefreshData.
    /// </summary>
    [SerializeField]
    private FreeCoinUpValueView WhiteWeapon;
    [SerializeField]
    private FreeCoinUpValueView GreenWeapon;
    [SerializeField]
    private FreeCoinUpValueView BlueWeapon;
    [SerializeField]
    private FreeCoinUpValueView PurpleWeapon;
    [SerializeField]
    private FreeCoinUpValueView GlodWeapon;
    [SerializeField]
    private FreeCoinUpValueView Hair;
    [SerializeField]
    private FreeCoinUpValueView Equip;

    /// <summary>
    /// Each service property asks the factory again on every access, so none of these is cached in
    /// the view model.
    /// </summary>
    private AudioService mAudioService
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetAudioService();
        }
    }
    private GameStatisticsService Gamestatic
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService();
        }
    }
    private AdvertisingCollectionServiceImpl advertisingCollectionService
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetAdvertisingCollectionService();
        }
    }
    private INewbieGuideService GuideService
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService();
        }
    }
    private HuoBiDataService HuoBiDataService
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetHuoBiDataService();
        }
    }
    private ShanZhiManager shanZhiManager
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService();
        }
    }
    private ZuoLuoManager zuoLuoManager
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService();
        }
    }
    /// <summary>
    /// True only when guide 10200 has occurred, guide 10202 has not, and function "s001" is open;
    /// ClickGuideWacth uses it as one of two ways to post the weapon-guide notification.
    /// </summary>
    private bool NeedShowUPGRADEGuide
    {
        get
        {
            return GuideService.IsGuideOccured(10200) && !GuideService.IsGuideOccured(10202) && JinxServiceFactory.SharedJinxServiceFactory().GetFunctionOpenService().GetFunctionIsOpen("s001");
        }
    }

    /// <summary>
    /// Gap in seconds between the seven coin sounds in DelayTweenFreecoin.
    /// </summary>
    float delayiconssound = 0.05f;
    /// <summary>
    /// Duration of the count-up and scale-down tween; the coroutine also waits this long plus 0.2
    /// seconds before the final pulse.
    /// </summary>
    float flashScoreTime = 0.5f;
    /// <summary>
    /// Holds the base reward total, without buff or multiplier, in the form made by
    /// FaLaoHuHang.JiaFaLao; it is read back with JieFaLaoZheng wherever it is used.
    /// </summary>
    string freeCoinCount = "";
    /// <summary>
    /// Each bound value is hooked to a view setter in OnInite, so assigning Value updates the
    /// matching label.
    /// </summary>
    BindableProperty<int> NormalRewardCount = new BindableProperty<int>(true, 0);
    BindableProperty<int> AdRewardCount = new BindableProperty<int>(true, 0);
    BindableProperty<int> NotAdRewardCount = new BindableProperty<int>(true, 0);
    BindableProperty<int> FreeCoinUpCount = new BindableProperty<int>(true, 0);

    /// <summary>
    /// Chooses the guide layout in OnAfterShowView; it is set by BeforeShowSetValue and cleared
    /// after the guide reward is claimed.
    /// </summary>
    private bool mIsGuideFreeView = false;
    /// <summary>
    /// While true, Update refreshes the countdown label every frame; only
    /// RefreshGetButton(DaoJiShi) sets it.
    /// </summary>
    private bool isRunning = false;

    /// <summary>
    /// Static mirror of the current button state: true only after RefreshGetButton(CanGet), false
    /// for Finish and DaoJiShi.
    /// </summary>
    public static bool CanGetFreeCoin = false;

    private Tweener scaleTweener;
    private Tweener coinCountTweener;

    private System.Action mRefreshFreeCoinHomeBtn;
    private System.Action mOnCloseWindow;
    public void SetRefreshFreeCoinHomeBtnCallback(System.Action callback)
    {
        mRefreshFreeCoinHomeBtn = callback;
    }

    public void SetOnCloseWindowCallback(System.Action callback)
    {
        mOnCloseWindow = callback;
    }
    private void Update()
    {
        if (isRunning)
        {
            UpdateTimeStr();
        }
    }

    /// <summary>
    /// Stops the count-up coroutine and completes any running tween, so nothing keeps writing to
    /// the view while it is disabled.
    /// </summary>
    private void OnDisable()
    {
        // Stopping by name works here because every start of DelayTweenFreecoin also uses the
        // string form.
        StopCoroutine("DelayTweenFreecoin");
        if (scaleTweener.IsActive() && scaleTweener.IsPlaying())
        {
            scaleTweener.Kill(true);
        }
        scaleTweener = null;
        if (coinCountTweener.IsActive() && coinCountTweener.IsPlaying())
        {
            coinCountTweener.Kill(true);
        }
        coinCountTweener = null;
    }

    #region ui初始化

    protected override void OnInite()
    {
        // Starts the stored total at zero until AutoRefreshData computes the real value.
        freeCoinCount = FaLaoHuHang.JiaFaLao(0);

        // Wires each bindable count to its view setter, so a later assignment to Value shows up in
        // the label.
        NormalRewardCount.AddEvent(mUIView.SetSingleRewardCount, -1, true);
        AdRewardCount.AddEvent(mUIView.SetAdRewardCount, -1, true);
        NotAdRewardCount.AddEvent(mUIView.SetNotAdRewardCount, -1, true);
        FreeCoinUpCount.AddEvent(mUIView.SetFreeCoinUpCount, -1, true);

        // The coin animator stays off until DelayTweenFreecoin turns it on.
        mUIView.EnableWeaponCoinsAnimator(false);

        isRunning = false;
    }

    /// <summary>
    /// Shows each row as owned count and count times base price, then recomputes the totals. For
    /// example, 4 white weapons at a base price of 10 show (4, 40).
    /// </summary>
    public override void AutoRefreshData()
    {
        base.AutoRefreshData();

        // One price table serves all rows here and in GetCanFreeCoin, so both must keep the same
        // pairing of count and price.
        FreeCoinTypePriceInfo priceinfo = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetFreeCoinBasePrice();

        //武器总line
        int whiteCount = FaLaoHuHang.JieFaLaoZheng(zuoLuoManager.GetOwnWeaponCount(ItemPinJie.C));
        WhiteWeapon.SetValue(whiteCount, priceinfo.BasewhiteWeaponcoin * whiteCount);

        int greenCount = FaLaoHuHang.JieFaLaoZheng(zuoLuoManager.GetOwnWeaponCount(ItemPinJie.B));
        GreenWeapon.SetValue(greenCount, priceinfo.BasegreenWeaponcoin * greenCount);

        int blueCount = FaLaoHuHang.JieFaLaoZheng(zuoLuoManager.GetOwnWeaponCount(ItemPinJie.A));
        BlueWeapon.SetValue(blueCount, priceinfo.BaseblueWeaponcoin * blueCount);

        int purpleCount = FaLaoHuHang.JieFaLaoZheng(zuoLuoManager.GetOwnWeaponCount(ItemPinJie.S));
        PurpleWeapon.SetValue(purpleCount, priceinfo.BasepurpleWeaponcoin * purpleCount);

        int glodCount = FaLaoHuHang.JieFaLaoZheng(zuoLuoManager.GetOwnWeaponCount(ItemPinJie.SS));
        GlodWeapon.SetValue(glodCount, priceinfo.BaseglodWeaponcoin * glodCount);

        //美容line
        int hairCount = FaLaoHuHang.JieFaLaoZheng(shanZhiManager.OwnFXCount);
        Hair.SetValue(hairCount, priceinfo.BaseHaircoin * hairCount);

        //装备line
        int ComePartCount = FaLaoHuHang.JieFaLaoZheng(shanZhiManager.OwnZBPartCount);
        Equip.SetValue(ComePartCount, priceinfo.Baseequipcoin * ComePartCount);

        RefreshFreeCoinCount();
    }

    #endregion

    #region 打开界面相关操作

    /// <summary>
    /// The back button is pointed at closing this window before either layout is set up.
    /// </summary>
    protected override void OnAfterShowView()
    {
        base.OnAfterShowView();

        SetBackBtn2CloseWindow();


        // Stops any running copy first, so reopening the window restarts the animation from zero
        // instead of running two copies.
        string Fun_DelayTween = "DelayTweenFreecoin";
        StopCoroutine(Fun_DelayTween);
        StartCoroutine(Fun_DelayTween);

        // Guide layout: it hides every normal control and shows only the guide get button. That
        // button's highlight ring appears after guide step 1 finishes, or at once when the new
        // guide does not apply.
        if (mIsGuideFreeView)
        {
            mUIView.ShowGobjDaoJiShi(false);
            mUIView.ShowGobjGetButton(false);
            mUIView.ShowGobjTomorrow(false);
            mUIView.ShowGobjCloseBtn(false);
            mUIView.ShowGobjBuyRichButton(false);
            mUIView.ShowGobjBuyNotAd(false);
            mUIView.ShowGobjAddFreeCoinBuff(false);

            mUIView.ShowGobjGuideGetbotton(true);
            mUIView.ShowGobjGuideGetbottonQuanQuan(false);

            if (!JinxServiceFactory.isOldGuide && !ElmeTiaNeiHan.GetXiaoBaiAllWan(ElmeTiaXiaoBaiModule.Freecoin))
            {
                GuideStepInvoker.StartGuide(ElmeTiaXiaoBaiModule.Freecoin, 1, null, () =>
                {
                    mUIView.ShowGobjGuideGetbottonQuanQuan(true);
                }, null, false);
            }
            else
            {
                mUIView.ShowGobjGuideGetbottonQuanQuan(true);
            }

            //flurry 上传
            FlurryStatisticsGame.Guide_CompleteFreeCoin(0);
        }
        else
        {
            // Normal layout: the no-ads purchase button shows only while the player lacks no-ads
            // free coin, and the get area follows the home button's current state.
            mUIView.ShowGobjGuideGetbotton(false);
            mUIView.ShowGobjCloseBtn(true);

            mUIView.ShowGobjBuyNotAd(!JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().IsNoADsFreeCoin());

            RefreshFreeCoinBuff();
            RefreshGetButton(FreeCoinHomeButtonViewModel.CangetFreecoin);
        }
    }

    /// <summary>
    /// Stops the animation and its sounds so they do not keep playing after the window leaves.
    /// </summary>
    protected override void OnReadyHideView()
    {
        base.OnReadyHideView();

        //移开免费金币界面,先中断免费金币的协程.
        StopCoroutine("DelayTweenFreecoin");

        mAudioService.StopAudio("SFX_GameResult");
        mAudioService.StopAudio("SFX_BuyDiamond");
        mAudioService.StopAudio("SFX_ICON_Unlock");

        GuidePanleSFX.StopALLNoise = false;
    }
    #endregion

    #region 打开界面时的数据相关

    /// <summary>
    /// The rich-icon purchase button shows only while icon "a212" is not owned. With a buff of 20
    /// and a base total of 1000, it shows "20%" and "+200".
    /// </summary>
    private void RefreshFreeCoinBuff()
    {
        mUIView.ShowGobjBuyRichButton(!JinxServiceFactory.SharedJinxServiceFactory().GetUserIconDataService().GetUserIconIsOwn("a212"));

        int buff = JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetDefaultCharacter().AddFreeCoinBuff;

        if (buff > 0)
        {
            mUIView.ShowGobjAddFreeCoinBuff(true);

            mUIView.SetAddFreeCoinBuff(string.Format("{0}%", buff));
            mUIView.SetBuffFreeCoinUp("+" + IntTool.ToStringEX(Mathf.RoundToInt(GetCanFreeCoin() * (buff / 100.0f))));
        }
        else
        {
            mUIView.ShowGobjAddFreeCoinBuff(false);
        }
    }

    /// <summary>
    /// Static so other code can ask for the total without the window. The base amount plus, for
    /// each source, its owned count times its price. The local names hairCount and partCount hold
    /// part and hair counts, and each is paired with the matching price, giving the same products
    /// as AutoRefreshData.
    /// </summary>
    public static int GetCanFreeCoin()
    {
        int hairCount = FaLaoHuHang.JieFaLaoZheng(JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().OwnZBPartCount);
        int whiteCount = FaLaoHuHang.JieFaLaoZheng(JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService().GetOwnWeaponCount(ItemPinJie.C));
        int greenCount = FaLaoHuHang.JieFaLaoZheng(JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService().GetOwnWeaponCount(ItemPinJie.B));
        int blueCount = FaLaoHuHang.JieFaLaoZheng(JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService().GetOwnWeaponCount(ItemPinJie.A));
        int purpleCount = FaLaoHuHang.JieFaLaoZheng(JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService().GetOwnWeaponCount(ItemPinJie.S));
        int glodCount = FaLaoHuHang.JieFaLaoZheng(JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService().GetOwnWeaponCount(ItemPinJie.SS));
        int partCount = FaLaoHuHang.JieFaLaoZheng(JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().OwnFXCount);

        FreeCoinTypePriceInfo priceinfo = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetFreeCoinBasePrice();

        int canGiveFreeCoin = priceinfo.Basefreecoin
                              + priceinfo.BasewhiteWeaponcoin * whiteCount
                              + priceinfo.BasegreenWeaponcoin * greenCount
                              + priceinfo.BaseblueWeaponcoin * blueCount
                              + priceinfo.BasepurpleWeaponcoin * purpleCount
                              + priceinfo.BaseglodWeaponcoin * glodCount
                              + priceinfo.Baseequipcoin * hairCount
                              + priceinfo.BaseHaircoin * partCount;
        return canGiveFreeCoin;
    }

    /// <summary>
    /// Turns the base total into the three shown rewards. With a base of 1000 and a buff of 15%,
    /// buff = 150, so the normal reward is 1150 and both the ad and no-ad rewards are 3450.
    /// </summary>
    private void RefreshFreeCoinCount()
    {
        int canGiveFreeCoin = GetCanFreeCoin();

        // Stored without the buff; GetFreeCoin and the animation read this base value, and
        // GetFreeCoin adds the buff again.
        freeCoinCount = FaLaoHuHang.JiaFaLao(canGiveFreeCoin);

        int buff = Mathf.RoundToInt(canGiveFreeCoin * (JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetDefaultCharacter().AddFreeCoinBuff / 100.0f));

        NormalRewardCount.Value = Mathf.RoundToInt((float)(canGiveFreeCoin + buff));
        AdRewardCount.Value = Mathf.RoundToInt((float)((canGiveFreeCoin + buff) * 3));
        NotAdRewardCount.Value = Mathf.RoundToInt((float)((canGiveFreeCoin + buff) * 3));
    }

    /// <summary>
    /// Must be called before the view is shown, because OnAfterShowView reads the flag to pick the
    /// layout.
    /// </summary>
    public void BeforeShowSetValue(bool isGuideFreeView)
    {
        mIsGuideFreeView = isGuideFreeView;
    }

    #endregion

    #region 数值动画

    /// <summary>
    /// Timeline: seven coin sounds over 0.35 seconds. Then the figure shrinks from 1.8 to 1 over
    /// 0.5 seconds while the count climbs from 0 to the base total. After 0.7 seconds it pulses to
    /// 1.8 and back within 0.14 seconds, and it ends at scale 1.
    /// </summary>
    IEnumerator DelayTweenFreecoin()
    {
        mUIView.EnableWeaponCoinsAnimator(true);

        // Resets the shown count so each run counts up from zero.
        FreeCoinUpCount.Value = 0;

        yield return new WaitForSeconds(0.05f);
        mAudioService.PlayYinXiao("SFX_Enemy_Coin", 1f);
        yield return new WaitForSeconds(delayiconssound);
        mAudioService.PlayYinXiao("SFX_Enemy_Coin", 1f);
        yield return new WaitForSeconds(delayiconssound);
        mAudioService.PlayYinXiao("SFX_Enemy_Coin", 1f);
        yield return new WaitForSeconds(delayiconssound);
        mAudioService.PlayYinXiao("SFX_Enemy_Coin", 1f);
        yield return new WaitForSeconds(delayiconssound);
        mAudioService.PlayYinXiao("SFX_Enemy_Coin", 1f);
        yield return new WaitForSeconds(delayiconssound);
        mAudioService.PlayYinXiao("SFX_Enemy_Coin", 1f);
        yield return new WaitForSeconds(delayiconssound);
        mAudioService.PlayYinXiao("SFX_Enemy_Coin", 1f);

        // A local bindable drives the view's scale; setting 1.8 before the tween makes the figure
        // start large.
        BindableProperty<Vector3> startScale = new BindableProperty<Vector3>(true, Vector3.one);
        startScale.AddEvent(mUIView.SetFreeCoinUpScale, -1, false);
        startScale.Value = Vector3.one * 1.8f;
        // Tweeners are stored in fields so OnDisable can complete them; each later assignment
        // replaces the earlier reference.
        scaleTweener = DOTween.To(() => startScale.Value, x => startScale.Value = x, Vector3.one, flashScoreTime).SetEase(Ease.Linear);
        int freeCount = FaLaoHuHang.JieFaLaoZheng(freeCoinCount);

        coinCountTweener = DOTween.To(() => FreeCoinUpCount.Value, x => FreeCoinUpCount.Value = x, freeCount, flashScoreTime).SetEase(Ease.Linear);
        mAudioService.PlayYinXiao("SFX_GameResult", 1f);
        yield return new WaitForSeconds(flashScoreTime + 0.2f);

        scaleTweener = DOTween.To(() => startScale.Value, x => startScale.Value = x, Vector3.one * 1.8f, 0.07f).SetEase(Ease.Linear);
        mAudioService.PlayYinXiao("SFX_GetDiamond", 1f);
        mAudioService.PlayYinXiao("SFX_ICON_Unlock", 1f);

        yield return new WaitForSeconds(0.07f);

        scaleTweener = DOTween.To(() => startScale.Value, x => startScale.Value = x, Vector3.one, 0.07f).SetEase(Ease.Linear);
        yield return new WaitForSeconds(0.07f);

        // Forces the final scale so the figure ends at 1 whatever the last tween reached.
        startScale.Value = Vector3.one;
    }

    #endregion

    #region 倒计时相关

    /// <summary>
    /// Counts down to the home button's next free-coin time using server time. Once the gap reaches
    /// zero or less, it stops the countdown and shows the get state. 125 seconds left shows
    /// "02:05".
    /// </summary>
    private void UpdateTimeStr()
    {
        System.DateTime serverNow = new System.DateTime(FaLaoHuHang.JieFaLaoChang(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime()));
        System.DateTime nextFreeCoinTime = new System.DateTime(FaLaoHuHang.JieFaLaoChang(FreeCoinHomeButtonViewModel.nextDateTick));

        System.TimeSpan timeSpan = nextFreeCoinTime - serverNow;
        int sec = (int)timeSpan.TotalSeconds;

        if (sec <= 0)
        {
            isRunning = false;
            RefreshGetButton(FreeCoinStatu.CanGet);
            return;
        }

        int min = sec / 60;
        int ShengYuSec = sec % 60;

        mUIView.SetLabDaoJiShi(IntTool.ToStringEX(min, "00") + ":" + IntTool.ToStringEX(ShengYuSec, "00"));
    }

    /// <summary>
    /// All three areas are hidden first, so exactly one is visible for each state handled.
    /// </summary>
    private void RefreshGetButton(FreeCoinStatu freeCoinStatu)
    {
        mUIView.ShowGobjDaoJiShi(false);
        mUIView.ShowGobjGetButton(false);
        mUIView.ShowGobjTomorrow(false);

        switch (freeCoinStatu)
        {
            case FreeCoinStatu.Finish:
                mUIView.ShowGobjTomorrow(true);
                CanGetFreeCoin = false;
                break;
            case FreeCoinStatu.DaoJiShi:
                mUIView.ShowGobjDaoJiShi(true);
                // Skip cost grows by 100 per earlier skip: 60, 160, 260, 360, and any value above
                // 360 is set to 260. It is halved when GetNumFreecoin is 1, so 160 becomes 80.
                // ClickSkipDaoJiShi repeats this formula, and the two must stay in step so the
                // shown price matches the charge.
                int Cost = 60 + Gamestatic.GetUserSkipFreeCoinDaoJiShiTimes() * 100;
                if (Cost > 360)
                {
                    Cost = 260;
                }
                if (advertisingCollectionService.GetNumFreecoin == 1)
                {
                    Cost = Cost / 2;
                }
                mUIView.SetSkipCost(IntTool.ToStringEX(Cost) + " / " + HuoBiDataService.GetDiamondCount());
                // Starts the per-frame countdown in Update.
                isRunning = true;
                CanGetFreeCoin = false;
                break;
            case FreeCoinStatu.CanGet:
                mUIView.ShowGobjGetButton(true);
                bool noAds = JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().IsNoADsFreeCoin();
                mUIView.ShowGobjNoAdGetButton(noAds);
                mUIView.ShowGobjNormalGetButton(!noAds);
                CanGetFreeCoin = true;
                break;
        }
    }

    /// <summary>
    /// Uses the same cost formula as RefreshGetButton's countdown case.
    /// </summary>
    private void ClickSkipDaoJiShi()
    {
        int cost = 60 + Gamestatic.GetUserSkipFreeCoinDaoJiShiTimes() * 100;

        if (cost > 360)
        {
            cost = 260;
        }
        if (advertisingCollectionService.GetNumFreecoin == 1)
        {
            cost = cost / 2;
        }

        // When diamonds are short and payment is possible, the diamond sale window's success
        // callback closes that window and calls this method again, rechecking the balance with the
        // new amount.
        if (HuoBiDataService.GetDiamondCount() < cost)
        {
            if (GameGate.sharedInstance.CanPay())
            {
                JinxCommonPopup.jinxCommonPopupInstance.ShowZuanShiSaleWindow(() =>
                {
                    JinxCommonPopup.jinxCommonPopupInstance.CloseHuoBiSaleWindow();

                    ClickSkipDaoJiShi();
                },
                    SetBackBtn2CloseWindow);
            }
            else
            {
                JinxCommonPopup.jinxCommonPopupInstance.ShowBuyDiamodPopup();
            }
        }
        else
        {
            // Charges the diamonds by passing a negative amount, moves the next free-coin time to
            // the current server time, and counts one more skip, which raises the next cost.
            HuoBiDataService.JiaZuanB1Zheng(FaLaoHuHang.JiaFaLao(-cost), "VwParts4FreeCoins", "SkipDaoJiShi", true, false, true);

            System.DateTime dateTime = new System.DateTime(FaLaoHuHang.JieFaLaoChang(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime()));
            advertisingCollectionService.SetNextFreeCoinDateTime(dateTime.Ticks, false);
            Gamestatic.SetUserSkipFreeCoinDaoJiShiTimes(Gamestatic.GetUserSkipFreeCoinDaoJiShiTimes() + 1);
            NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_REFRESH_HOME_ASSET);

            mRefreshFreeCoinHomeBtn?.Invoke();

            // Runs the countdown check at once, so the get state can appear without waiting for
            // Update.
            UpdateTimeStr();
        }
    }

    private void JumpCoinShop()
    {
        JinxCommonPopup.jinxCommonPopupInstance.ShowJinBiSaleWindow(null, SetBackBtn2CloseWindow);
    }

    #endregion

    #region 内购界面相关操作

    /// <summary>
    /// Runs the close callback before hiding, then destroys the window object, so a closed window
    /// is never reused.
    /// </summary>
    private void ClickCloseWindow()
    {
        mOnCloseWindow?.Invoke();

        HideView();

        Object.Destroy(gameObject);
    }

    /// <summary>
    /// Returns a localized price for the no-ads product. When several entries match, the last one
    /// wins; when none match, it falls back to "0".
    /// </summary>
    public static string GetNoADSPrice()
    {
        string price = "0";
        IList<JinxMarketCoinData> list = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetAllMarketCoinData();

        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].realmoneytype == "Infinite_NoADsFreecoin")
            {
                price = list[i].price;
            }
        }

        return JinxBillingService.SharedJinxBillingService.GetLocalizedPriceString("Infinite_NoADsFreecoin", price);
    }

    /// <summary>
    /// Freezes buttons and shows the spinner for one second, then stops the countdown and requests
    /// a FreeCoin ad. Success goes to onSuccess, failure to onFailed.
    /// </summary>
    IEnumerator WatchAdGetFreeCoin(System.Action onSuccess, System.Action<string> onFailed)
    {
        MyButton.isFreeze = true;
        JinxCommonPopup.jinxCommonPopupInstance.JuhuaShow(false);
        yield return new WaitForSeconds(1.0f);
        JinxCommonPopup.jinxCommonPopupInstance.JuhuaHide(false);
        MyButton.isFreeze = false;

        isRunning = false;

        SDKADTotalManager.sharedInstance.ShowAd(onSuccess, onFailed, ADWeiZhi.FreeCoin, 0, () =>
        {
            FlurryWatchAd(0, false, false);
        });
    }

    private void FlurryWatchAd(int step, bool ifAdCoin, bool ifNoAdPack)
    {
        FlurryStatisticsGame.FlurryWatchAd(step, "领取免费金币", false, false);
    }

    //领取免费金币
    void GetFreeCoin(string JMBS)
    {
        // Stops the animation so it does not keep counting behind the reward popup.
        StopCoroutine("DelayTweenFreecoin");
        int frreCoinTemp = FaLaoHuHang.JieFaLaoZheng(freeCoinCount);
        int buff = Mathf.RoundToInt(frreCoinTemp * (JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetDefaultCharacter().AddFreeCoinBuff / 100.0f));

        int JinMultiple = FaLaoHuHang.JieFaLaoZheng(JMBS);

        int getFreeCoinAdd = Mathf.RoundToInt((frreCoinTemp + buff) * JinMultiple);

        // The window hides inside GiveFreeCoin and reopens when the reward popup closes.
        GiveFreeCoin(FaLaoHuHang.JiaFaLao(getFreeCoinAdd), () => { ShowView(true); });

        // The claim count is raised before it is sent to statistics, so the sent count includes
        // this claim.
        advertisingCollectionService.AddNumFreeCoin();

        FlurryStatisticsGame.Coin_Get_Way_Freecoin(getFreeCoinAdd, advertisingCollectionService.GetNumFreecoin, JinMultiple > 1, buff > 0);

        mRefreshFreeCoinHomeBtn?.Invoke();
    }

    /// <summary>
    /// Grants the amount as reward type "q000", hides the player model during the chest popup, and
    /// restores it on close before running the callback. The view hides at once, while the popup is
    /// showing.
    /// </summary>
    private void GiveFreeCoin(string freecoinCounts, System.Action _CLOSECallBack = null)
    {
        int FreecoinType = FaLaoHuHang.JieFaLaoZheng(freecoinCounts);

        JinxReward reward = new JinxReward
        {
            rewardType = "q000",
            rewardCount = FreecoinType
        };

        NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_HIDE_PLAYER_MODEL);

        chestPlayingUIManager.chestPlayingUIManagerInstance.ChestRwdShowNEW(reward, () =>
        {
            NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_HOME_PLAYER_REFRESH);

            _CLOSECallBack?.Invoke();
        }, GetRewardWay.Normal);

        NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_REFRESH_HOME_ASSET);

        HideView();
    }

    #region 按钮点击事件
    /// <summary>
    /// Guide claim: pays the stored base total with no buff or multiplier. The condition is grouped
    /// as (guides 1 and 7 occurred, 10201 not, and "s001" open) or NeedShowUPGRADEGuide, because
    /// &amp;&amp; binds tighter than ||.
    /// </summary>
    private void ClickGuideWacth()
    {
        StopCoroutine("DelayTweenFreecoin");

        AlneNorADManager.SetisOpenChest(false);

        GiveFreeCoin(freeCoinCount, () =>
        {
            if (GuideService.IsGuideOccured(1) && !GuideService.IsGuideOccured(10201) && GuideService.IsGuideOccured(7) && JinxServiceFactory.SharedJinxServiceFactory().GetFunctionOpenService().GetFunctionIsOpen("s001") || NeedShowUPGRADEGuide)
            {
                NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_CHECK_WEAPON_GUIDE);
            }
        });

        GuideService.BanGuideOccurrence(10200, true);

        //flurry 上传
        FlurryStatisticsGame.Guide_CompleteFreeCoin(1);
        FlurryStatisticsGame.Coin_Get_Way_FreecoinGuide(FaLaoHuHang.JieFaLaoZheng(freeCoinCount));

        GuideService.DeletGuidePrefsKey(10204);

        // Clears guide mode so the next opening shows the normal layout, then starts guide step 2.
        mIsGuideFreeView = false;

        GuideStepInvoker.StartGuide(ElmeTiaXiaoBaiModule.Freecoin, 2, null, null, null, false);
    }

    private void ClickNomalGetIT()
    {
        GetFreeCoin(FaLaoHuHang.JiaFaLao(1));
    }

    /// <summary>
    /// With no-ads free coin the triple reward is given at once. Otherwise a window offers two ways
    /// to get it: the first callback plays an ad through WatchAdGetFreeCoin, and the second grants
    /// the reward directly. The final callback reopens this window.
    /// </summary>
    private void ClickBtnWacth()
    {
        if (JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().IsNoADsFreeCoin())
        {
            FlurryWatchAd(1, false, true);
            GetFreeCoin(FaLaoHuHang.JiaFaLao(3));
        }
        else
        {
            advertisingCollectionService.ClickADBtnUpdateFlurryByDailyADType(DailyADType.FreeCoin);
            JinxCommonPopup.jinxCommonPopupInstance.ShowGuangGaoJuanWindows(
            () =>
            {
                StartCoroutine(WatchAdGetFreeCoin(() =>
                {
                    GetFreeCoinAfterAd(false);
                }, IgnoreMessage));
            },
            () =>
            {
                FlurryWatchAd(0, true, false);
                GetFreeCoinAfterAd(true);
            }, IgnoreMessage, true, () =>
            {
                ShowView(true);
            });
        }

        FlurryStatisticsGame.FreeCoin_Click_Btn(0, 1, 0);
    }

    /// <summary>
    /// The back button is pointed at this window again after the purchase window. When the icon is
    /// now owned, the buff display and all reward amounts are recomputed.
    /// </summary>
    private void ClickBuyRich()
    {
        JinxCommonPopup.jinxCommonPopupInstance.ShowRichIconBuyWindowsInfo((isOwn) =>
       {
           SetBackBtn2CloseWindow();

           if (isOwn)
           {
               RefreshFreeCoinBuff();
               RefreshFreeCoinCount();
           }
       }, null);
    }

    /// <summary>
    /// Hides the player model while the bundle window is open and restores it on the first
    /// callback; the second callback reopens this window.
    /// </summary>
    private void ClickBuyNoAds()
    {
        NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_HIDE_PLAYER_MODEL);

        JinxCommonPopup.jinxCommonPopupInstance.ShowNoAdDaLiBaoWindow(
            () =>
            {
                NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_HOME_PLAYER_REFRESH);

                SetBackBtn2CloseWindow();
            },

            //从广告弹窗返回来的回调
            () =>
            {
                ShowView(true);
            });
    }
    #endregion

    //需要特殊处理下安卓设备返回键按钮
    private void SetBackBtn2CloseWindow()
    {
        AlneNorADManager.SetonClickAndBackBth(ClickCloseWindow);
    }
    #endregion

    //看广告后获得金币
    void GetFreeCoinAfterAd(bool ifAdCoin)
    {
        FlurryWatchAd(1, ifAdCoin, false);
        GetFreeCoin(FaLaoHuHang.JiaFaLao(3));

        FlurryStatisticsGame.WatchAD_FreeCoin(true);
    }
    /// <summary>
    /// Failure callback for the ad calls; it drops the message.
    /// </summary>
    internal static void IgnoreMessage(string Message)
    {
    }
}
