/*
 * Drives the detail panel for one ZuoLuoData item. SetZuoLuoDetail stores the item in curData and
 * fills the view, then RefreshCurPartStatus goes to CheckOwnButtonShow for owned items or
 * CheckGetWayButtonShow for unowned ones, where the unlock type picks a buy, progress or jump
 * control. Both helpers hide every widget they manage before showing the one the current state
 * needs, so they can be rerun after any change. Three bindable flags wired in OnInite carry guide
 * and effect-tag state to the view, and clicks reach the owner through public Action fields that
 * carry curData.
 */
using UnityEngine;

using System;
using BrireRel;
/// <summary>
/// Unity adds a ZuoLuoDetailUIView when this component is added, so the view type named in the base
/// class's generic argument is always present on the same object.
/// </summary>
[RequireComponent(typeof(ZuoLuoDetailUIView))]
public class ZuoLuoDetailUIViewModel : ZBDetailUIViewModelBase<ZuoLuoDetailUIView, ZuoLuoData>
{
    [SerializeField]
    protected UISprLabView NormalGetWayButtonNotGo;
    [SerializeField]
    UILabelModel_Int LabGuiChe;
    [SerializeField]
    ZuoLuoCurrencyButton GouMaiCost;
    [SerializeField]
    ZuoLuoCollectJinDu IconWeaponGetJinDu;
    [SerializeField]
    IconZuoLuoCollectJinDu BrokenWeaponGetJinDu;
    [SerializeField]
    ZuoLuoCollectJinDu OtherJinDuGet;
    [SerializeField]
    ZuoLuoCurrencyButton ShengJiCost;
    [SerializeField]
    ZuoLuoCurrencyButton BrokenCost;


    /// <summary>
    /// Click callbacks set by the owner. Each private click handler passes curData to its callback
    /// and does nothing when the callback is unset.
    /// </summary>
    public Action<ZuoLuoData> OnClickEquiped;
    public Action<ZuoLuoData> OnClickSuoLong;
    public Action<ZuoLuoData> OnClickMeiLiUp;
    /// <summary>
    /// Fetched from the shared service factory on every access rather than cached.
    /// </summary>
    ZuoLuoManager dataService
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService();
        }
    }
    HuoBiDataService HuoBiDataService
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetHuoBiDataService();
        }
    }

    /// <summary>
    /// Handlers attached in OnInite pass each flag's value to the view. SetZuoLuoDetail assigns the
    /// values, so OnInite has to run before it.
    /// </summary>
    BindableProperty<bool> NeedShowBuyGuide = new BindableProperty<bool>(true);
    BindableProperty<bool> NeedShowUpgradeGuide = new BindableProperty<bool>(true);
    BindableProperty<bool> needShowEffcetTag = new BindableProperty<bool>(true);
	/// <summary>
	/// The buy-guide handler records a guide statistic with the argument 2 only when the flag is
	/// true, then shows or hides the buy guide in either case.
	/// </summary>
	protected override void OnInite() {
		base.OnInite();
        NeedShowBuyGuide.AddEvent(
            (bool isGuide)=> {
                if(isGuide) {
                    FlurryStatisticsGame.Guide_CompleteBuyWeapon(2);
                }
                mUIView.ShowGuideBuyWeapon(isGuide);
            });
        NeedShowUpgradeGuide.AddEvent(
            mUIView.SetGuideUpgradeWeapon
         );
        needShowEffcetTag.AddEvent(mUIView.ShowEffectTag);
    }
	public void SetZuoLuoDetail(ZuoLuoData zuoLuo, bool isGuideBuyWeapon, bool isGuideSJWeapon) {
        // curData must be set first, because RefreshCurPartStatus and the helpers it calls read
        // it.
        curData = zuoLuo;
        mUIView.SetPinJie(zuoLuo.PinJie);
        // The goods config is looked up by UniqueId for the localized name. Every call starts with
        // the buff button hidden and the try and intro buttons shown.
        var config = SingleTon<GoodsConfigService>.ShareSingleTon.GetGoodsInfo(zuoLuo.UniqueId);
        mUIView.SetPartName(config.localizedName);
        mUIView.ShowBuffButton(false);
        mUIView.ShowTryButton(true);
        mUIView.ShowIntroButton(true);
        mUIView.ShowGuideCloseButton(false);
        // An item counts as having a buff when YouQianRenType is anything but NOTYPE. The buff
        // text is localized from YouQianRenDes either way.
        bool havebuff = zuoLuo.YouQianRenType != NewBuffType.NOTYPE;
        mUIView.SetHaveBuffStatus(havebuff);
        mUIView.SetBuffIntorLab(JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage(zuoLuo.YouQianRenDes));
        // Passing true while either guide is active makes the upgrade label or the coin buy label
        // show the localized FREE text.
        RefreshCurPartStatus(isGuideBuyWeapon || isGuideSJWeapon);
        needShowEffcetTag.Value = zuoLuo.DaoGuangConfig.IsSpecial;
        NeedShowBuyGuide.Value = isGuideBuyWeapon;
        NeedShowUpgradeGuide.Value = isGuideSJWeapon;
        // The panel can't close during a guide until OnFinishBuyWeaponGuide or
        // OnFinishUpgradeWeaponGuide sets this back to true.
        mCanCloseDetail = !isGuideBuyWeapon && !isGuideSJWeapon;
    }


    /// <summary>
    /// Ownership decides both which button group is visible and which multiplier the score shows:
    /// UIFenShuJiaCheng for owned items and UITopFenShuJiaCheng otherwise. For example, 0.35
    /// becomes RoundToInt(35) = 35 and is shown as +35%.
    /// </summary>
    public void RefreshCurPartStatus(bool isGuideFree = false)
    {
        bool isOwned = curData.IsOwnForSort;
        mUIView.ShowOwnButtons(isOwned);
        mUIView.ShowGetWayButton(!isOwned);
        RefreshGuiChe();
        float fScoreKernel = isOwned ? curData.UIFenShuJiaCheng : curData.UITopFenShuJiaCheng;
        scoreMultipluer.SetValue(Mathf.RoundToInt(fScoreKernel * 100), x => $"+{x}%");
        if (isOwned)
        {
            CheckOwnButtonShow(isGuideFree);
        }
        else
        {
            CheckGetWayButtonShow(isGuideFree);
        }
    }

    void RefreshGuiChe() {
        // Returns without touching the label when no item is set. A SuoLong item shows UIGuiChe
        // alone. Otherwise it is shown against UITopMeiLi, so 120 and 200 give 120 / 200.
        if(curData==null)
        {
            return;
        }
        if (curData.SuoLong)
        {
            LabGuiChe.SetValue(curData.UIGuiChe);
            return;
        }
        LabGuiChe.SetValue(curData.UIGuiChe, x => $"{x} / {curData.UITopMeiLi}");
    }

    public void RefreshAdJinDuTiao(int times, Action onFinish)
    {
        // Moves the shared bar forward by one step. With UIUnlockCost 5 and times 3 it tweens from
        // 2/5 = 0.4 to 3/5 = 0.6 and hands onFinish to the tween's callback. The 3 / 5 label is
        // set at once, not after the tween. Int32.Parse throws FormatException on a non-integer
        // cost, and a cost of 0 gives infinite or NaN slider values through float division.
        var total = System.Int32.Parse(curData.UnlockConfig.UIUnlockCost);
        OtherJinDuGet.TweenSlider((float)(times - 1) / total, (float)times / total, () =>
        {
            onFinish?.Invoke();
        });
        OtherJinDuGet.SetSliderLab($"{times} / {total}");
    }

    public void SetIsEquiped(bool isEquiped)
    {
        // The equip button and the equipped tag are always shown opposite to each other.
        mUIView.ShowEquipButton(!isEquiped);
        mUIView.ShowEquipedTag(isEquiped);
    }



    /// <summary>
    /// Hides the max-level tag, the broken tag and both cost buttons first, so exactly one outcome
    /// remains visible. Below the top value that is the upgrade cost. At the top it is the broken
    /// tag or the broken cost when IsUnlockHuanHua is true, and the max-level tag otherwise.
    /// </summary>
    void CheckOwnButtonShow(bool isGuideFree = false)
    {
        // Equipped means the item equals the data service's default ZuoLuo.
        SetIsEquiped(dataService.GetDefaultZuoLuo().Equals(curData));
        mUIView.ShowMaxLevelTag(false);
        BrokenCost.DoHide();
        mUIView.ShowBrokedTagButton(false);
        ShengJiCost.DoHide();

        if (curData.UIMeiLi < curData.UITopMeiLi)
        {
            // isMeet stays false for an unsupported currency type, which only logs an error, so
            // the red point stays off for it.
            bool isMeet = false;
            ShengJiCost.DoShow();
            // The cost sprite comes from a fixed goods entry for each currency. The red point
            // compares the balance with UIMeiLiUpXH, so 500 coins against a cost of 300 turns it
            // on.
            switch (curData.MeiLiConfig.MeiLiUpXHType)
            {
                case ItemUnlockType.Coin:
                    ShengJiCost.SetSprite(SingleTon<GoodsConfigService>.ShareSingleTon.GetGoodsInfo("q000"));
                    isMeet = HuoBiDataService.GetCoinCount() >= curData.MeiLiConfig.UIMeiLiUpXH;
                    break;
                case ItemUnlockType.Diamond:
                    ShengJiCost.SetSprite(SingleTon<GoodsConfigService>.ShareSingleTon.GetGoodsInfo("q001"));
                    isMeet = HuoBiDataService.GetDiamondCount() >= curData.MeiLiConfig.UIMeiLiUpXH;
                    break;
                default:
                    Debug.LogError($"升级消耗类型配错了，或者新增了消耗这里没有配==={curData.MeiLiConfig.MeiLiUpXHType}");
                    break;
            }
            // During a guide the upgrade is labelled FREE and always marked, whatever the balance.
            if (isGuideFree)
            {
                ShengJiCost.SetUILabel(JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("FREE"));
                ShengJiCost.ShowRedPoint(true);
            }
            else
            {
                ShengJiCost.SetUILabel(curData.MeiLiConfig.UIMeiLiUpXH);
                ShengJiCost.ShowRedPoint(isMeet);
            }
            
        }
        else
        {
            // At the top value, what is shown next depends on whether HuanHua is unlocked.
            bool unlocked = dataService.IsUnlockHuanHua();
            if (unlocked)
            {
                if (curData.SuoLong)
                {
                    mUIView.ShowBrokedTagButton(true);

                }
                else
                {
                    BrokenCost.DoShow();
                    // The broken cost label is a fixed 50 and is not read from config.
                    BrokenCost.SetUILabel(50);
                }
            }
            else
            {
                mUIView.ShowMaxLevelTag(true);
            }
        }
    }


    void CheckGetWayButtonShow(bool isGuideFree = false)
    {
        // Every get-way widget is hidden first, and each case of the switch below shows exactly
        // one.
        NormalGetWayButton.DoHide();
        NormalGetWayButtonNotGo.DoHide();
        IconWeaponGetJinDu.DoHide();
        BrokenWeaponGetJinDu.DoHide();
        OtherJinDuGet.DoHide();
        GouMaiCost.DoHide();
        LeiLiGetWayButton.HideView();


        // ownmax comes from GetOwnMaxLevelZuoLuoMeiLi and needMeiLi is ChuShiMeiLi passed through
        // FaLaoHuHang.JieFaLaoZheng. Together they gate the ad and currency cases.
        var ownmax = dataService.GetOwnMaxLevelZuoLuoMeiLi();
        var needMeiLi = FaLaoHuHang.JieFaLaoZheng(curData.ChuShiMeiLi);
        switch (curData.UnlockConfig.UnlockType)
        {
            case ItemUnlockType.DailyWatchAd:
            case ItemUnlockType.WatchAd:

                // Ad unlocks need ownmax to reach needMeiLi itself, which is one more than the
                // currency cases. With needMeiLi 10, ownmax must be 10 here but only 9 for Coin.
                // Below the threshold, a hint button shows the required value.
                if (ownmax >= needMeiLi)
                {
                    var gameservice = JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService();
                    // The watch count is keyed by the item's integer id as a string, and the
                    // target is UIUnlockCost parsed as an integer. Two watches of 5 give a 0.4
                    // slider and 2 / 5.
                    var curTimes = gameservice.GetWatchADItemTimes(curData.UniqueIdInt.ToString());
                    var needTime = System.Int32.Parse(curData.UnlockConfig.UIUnlockCost);
                    OtherJinDuGet.SetSlider((float)curTimes / needTime);
                    OtherJinDuGet.SetSliderLab($"{curTimes} / {needTime}");
                    OtherJinDuGet.SetTypeIcon(curData.UnlockConfig.TypeSpriteName);
                    OtherJinDuGet.DoShow();
                }
                else
                {
                    var languagestr = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("UNLOCKATMAXATK");
                    var languagestr2 = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("UNLOCK_BUY");
                    NormalGetWayButtonNotGo.SetSprite("Player_Icon_ARMS_Big", AtlasTypes.Jinx_UI_Player0824);
                    // When GameLanguageIP.isAR is true, the two localized parts swap places around
                    // the threshold.
                    if (GameLanguageIP.isAR)
                    {
                        var languagestr3 = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("DAYU");
                        NormalGetWayButtonNotGo.SetUILabel($"{languagestr2} >= {needMeiLi} {languagestr}");
                    }
                    else
                    {
                        NormalGetWayButtonNotGo.SetUILabel($"{languagestr} >= {needMeiLi} {languagestr2}");
                    }
                    NormalGetWayButtonNotGo.DoShow();
                }
                break;
            case ItemUnlockType.EventTimes:
                // Event unlocks show GetJoinEventNewTimes against the parsed cost, with no ownmax
                // gate.
                var curjointimes = JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetJoinEventNewTimes();
                var needjointimes = System.Int32.Parse(curData.UnlockConfig.UIUnlockCost);
                OtherJinDuGet.SetSlider((float)curjointimes / needjointimes);
                OtherJinDuGet.SetSliderLab($"{curjointimes} / {needjointimes}");
                OtherJinDuGet.SetTypeIcon(curData.UnlockConfig.TypeSpriteName);
                OtherJinDuGet.DoShow();
                break;
            case ItemUnlockType.Coin:
                // Currency purchases open one below needMeiLi. With needMeiLi 10 the buy button
                // appears from ownmax 9, and otherwise the hint reads >= 9.
                if (ownmax >= needMeiLi - 1)
                {
                    bool canbuy = HuoBiDataService.GetCoinCount() >= System.Int32.Parse(curData.UnlockConfig.UIUnlockCost);

                    GouMaiCost.SetSprite(curData.UnlockConfig.TypeSpriteName, curData.UnlockConfig.AtlasType);
                    if (isGuideFree)
                    {
                        GouMaiCost.SetUILabel(JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("FREE"));
                    }
                    else
                    {
                        GouMaiCost.SetUILabel(curData.UnlockConfig.UIUnlockCost);
                    }
                    // During a guide the red point is forced on even when the coins fall short.
                    GouMaiCost.ShowRedPoint(canbuy || isGuideFree);
                    GouMaiCost.DoShow();
                }
                else
                {
                    var languagestr = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("UNLOCKATMAXATK");
                    var languagestr2 = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("UNLOCK_BUY");
                    NormalGetWayButtonNotGo.SetSprite("Player_Icon_ARMS_Big", AtlasTypes.Jinx_UI_Player0824);
                    if (GameLanguageIP.isAR)
                    {
                        var languagestr3 = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("DAYU");

                        NormalGetWayButtonNotGo.SetUILabel($"{languagestr2} >= {needMeiLi -1} {languagestr}");
                    }
                    else
                    {
                        NormalGetWayButtonNotGo.SetUILabel($"{languagestr} >= {needMeiLi - 1} {languagestr2}");
                    }
                    NormalGetWayButtonNotGo.DoShow();
                }
                break;
            case ItemUnlockType.Diamond:
                // Uses the same threshold as Coin. The label always shows the configured cost, the
                // red point follows the diamond balance alone, and the hint text order does not
                // depend on isAR.
                if (ownmax >= needMeiLi - 1)
                {
                    bool canbuy = HuoBiDataService.GetDiamondCount() >= System.Int32.Parse(curData.UnlockConfig.UIUnlockCost);
                    GouMaiCost.SetSprite(curData.UnlockConfig.TypeSpriteName, curData.UnlockConfig.AtlasType);
                    GouMaiCost.SetUILabel(curData.UnlockConfig.UIUnlockCost);
                    GouMaiCost.ShowRedPoint(canbuy);
                    GouMaiCost.DoShow();
                }
                else
                {
                    var languagestr = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("UNLOCKATMAXATK");
                    var languagestr2 = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("UNLOCK_BUY");
                    NormalGetWayButtonNotGo.SetSprite("Player_Icon_ARMS_Big", AtlasTypes.Jinx_UI_Player0824);
                    
                    NormalGetWayButtonNotGo.SetUILabel($"{languagestr} >= {needMeiLi - 1} {languagestr2}");
                    NormalGetWayButtonNotGo.DoShow();
                }
                break;
            case ItemUnlockType.ClollectWeapon:
                {
                    // A Desc of Broken shows the broken-weapon progress as it is. Any other Desc
                    // is read as an ItemPinJie name.
                    if(curData.UnlockConfig.Desc.Equals("Broken"))
                    {
                        BrokenWeaponGetJinDu.DoShow();
                    }
                    else
                    {
                        var mopinjie = EnumGetter<ItemPinJie>.GetEnum(curData.UnlockConfig.Desc);
                        int own = FaLaoHuHang.JieFaLaoZheng(dataService.GetOwnWeaponCount(mopinjie));
                        int total = System.Int32.Parse(curData.UnlockConfig.UIUnlockCost);
                        // The owned count is capped at the target so the bar never goes past full.
                        // With a target of 5, seven owned show 5 / 5 and the get button, while
                        // three owned show 0.6 and hide it.
                        if (own > total)
                        {
                            own = total;
                        }
                        IconWeaponGetJinDu.SetTypeIcon(curData.UnlockConfig.TypeSpriteName);
                        IconWeaponGetJinDu.SetSlider((float)own / total);
                        IconWeaponGetJinDu.SetSliderLab($"{own} / {total}");
                        IconWeaponGetJinDu.ShowGetButton(own >= total);
                        IconWeaponGetJinDu.DoShow();
                    }

                }
                break;
            case ItemUnlockType.Light:
            case ItemUnlockType.Dark:
                {
                    var languagestr = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage(curData.UnlockConfig.JumpButtonName);
                    NormalGetWayButton.SetSprite(curData.UnlockConfig.TypeSpriteName, curData.UnlockConfig.AtlasType);
                    // The cost and the localized jump text are joined with a space, with the cost
                    // first when isAR is true.
                    NormalGetWayButton.SetUILabel(GameLanguageIP.isAR ? curData.UnlockConfig.UIUnlockCost + ' ' + languagestr : languagestr + ' ' + curData.UnlockConfig.UIUnlockCost);
                    NormalGetWayButton.DoShow();
                }
                break;
            // This type always uses the non-jump button with its configured text.
            case ItemUnlockType.ObsoleteHoliday:
                {
                    var languagestr = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage(curData.UnlockConfig.JumpButtonName);
                    NormalGetWayButtonNotGo.SetSprite(curData.UnlockConfig.TypeSpriteName, curData.UnlockConfig.AtlasType);
                    NormalGetWayButtonNotGo.SetUILabel(languagestr);
                    NormalGetWayButtonNotGo.DoShow();
                }
                break;
            case ItemUnlockType.LastHoliday:
                {
                    // Once the event reports IsRealEnd, a fixed GuoWang sprite and the
                    // GuoWangHuodong text replace the jump button. ElephontEvent below follows the
                    // same rule with its own manager.
                    if (JinxServiceFactory.SharedJinxServiceFactory().GetHuoDongService().IsRealEnd(true))
                    {
                        var languagestr = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("GuoWangHuodong");
                        NormalGetWayButtonNotGo.SetSprite("GuoWang", AtlasTypes.Jinx_UI_Player0824);
                        NormalGetWayButtonNotGo.SetUILabel(languagestr);
                        NormalGetWayButtonNotGo.DoShow();
                    }
                    else
                    {
                        var languagestr = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage(curData.UnlockConfig.JumpButtonName);
                        NormalGetWayButton.SetSprite(curData.UnlockConfig.TypeSpriteName, curData.UnlockConfig.AtlasType);
                        NormalGetWayButton.SetUILabel(languagestr);
                        NormalGetWayButton.DoShow();
                    }
                }
                break;
            case ItemUnlockType.ElephontEvent:
                {
                    if (JinxServiceFactory.SharedJinxServiceFactory().GetElephontDataManager().IsRealEnd())
                    {
                        var languagestr = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("GuoWangHuodong");
                        NormalGetWayButtonNotGo.SetSprite("GuoWang", AtlasTypes.Jinx_UI_Player0824);
                        NormalGetWayButtonNotGo.SetUILabel(languagestr);
                        NormalGetWayButtonNotGo.DoShow();
                    }
                    else
                    {
                        var languagestr = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage(curData.UnlockConfig.JumpButtonName);
                        NormalGetWayButton.SetSprite(curData.UnlockConfig.TypeSpriteName, curData.UnlockConfig.AtlasType);
                        NormalGetWayButton.SetUILabel(languagestr);
                        NormalGetWayButton.DoShow();
                    }
                }
                break;
            case ItemUnlockType.FreeQianDao:
                {
                    // The string FaLaoHuHang.JieFaLaoZi returns for the active event must equal
                    // the fixed key to show the jump button. Any other result shows the
                    // ended-event button.
                    string language = FaLaoHuHang.JieFaLaoZi(JinxServiceFactory.SharedJinxServiceFactory().GetLuckyNumberHDDataManager().GetIsActiveEvent());
                    if (language == "LuckyNumber2023")
                    { 
                        var languagestr = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage(curData.UnlockConfig.JumpButtonName);
                        NormalGetWayButton.SetSprite(curData.UnlockConfig.TypeSpriteName, curData.UnlockConfig.AtlasType);
                        NormalGetWayButton.SetUILabel(languagestr);
                        NormalGetWayButton.DoShow();
                    }
                    else
                    {
                        var languagestr = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("GuoWangHuodong");
                        NormalGetWayButtonNotGo.SetSprite("GuoWang", AtlasTypes.Jinx_UI_Player0824);
                        NormalGetWayButtonNotGo.SetUILabel(languagestr);
                        NormalGetWayButtonNotGo.DoShow();
                    }
                }
                break;
            case ItemUnlockType.HuiZhang:
                {
                    // HuiZhang hands the display to LeiLiGetWayButton, using the config looked up
                    // by the parsed cost. The return ends the method just as break would, since
                    // nothing follows the switch.
                    LeiLiConfigData leiLiConfigData = JinxServiceFactory.SharedJinxServiceFactory().GetLeiLiDataManager().GetLeiLiConfig(IntTool.Parse(curData.UnlockConfig.UIUnlockCost));
                    LeiLiGetWayButton.RefreshHuiZhangUi(leiLiConfigData);
                    LeiLiGetWayButton.ShowView(true);
                    return;
                }
            case ItemUnlockType.ShareGet:
                {
                    var languagestr = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage(curData.UnlockConfig.JumpButtonName);
                    NormalGetWayButton.SetSprite(curData.UnlockConfig.TypeSpriteName, curData.UnlockConfig.AtlasType);
                    NormalGetWayButton.SetUILabel(languagestr);
                    NormalGetWayButton.DoShow();
                }
                break;
            case ItemUnlockType.HeiDong:
                {
                    // Defaults come from config: ClickTips from the localized Desc, and isGo is
                    // true when JumpWay is anything but its default value.
                    ClickTips = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage(curData.UnlockConfig.Desc);
                    string languagestr = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage(curData.UnlockConfig.JumpButtonName);
                    string spriteName = curData.UnlockConfig.TypeSpriteName;
                    AtlasTypes atlasTypes = curData.UnlockConfig.AtlasType;
                    bool isGo = curData.UnlockConfig.JumpWay != default(JumpWay);

                    //有时间限制无法显示
                    HeiDongRewardConfig heiDongConfigData = JinxServiceFactory.SharedJinxServiceFactory().GetHeiDongDataManager().GetHaveTimeLimitReward(curData.UnlockConfig.UIUnlockCost);

                    // A null config means no time window, so the defaults stand. Otherwise the
                    // server time, converted by FaLaoHuHang.JieFaLaoChang, is compared with the
                    // window's Ticks. Before StartShowTime or after EndShowTime, the source is
                    // shown as unknown and can't be jumped to. A null bound leaves that side of
                    // the window open.
                    if (heiDongConfigData != null)
                    {
                        long curTime = FaLaoHuHang.JieFaLaoChang(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime());
                        if (heiDongConfigData.StartShowTime != null)
                        {
                            if (curTime < heiDongConfigData.StartShowTime.Value.Ticks)
                            {
                                ClickTips = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("JinxCommonPopup_PopupTips_UnknowMisson");
                                languagestr = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("JinxCommonPopup_PopupTips_UnknowMisson");
                                spriteName = "gender_unknow";
                                atlasTypes = AtlasTypes.Other;
                                isGo = false;
                            }
                        }
                        if (heiDongConfigData.EndShowTime != null)
                        {
                            if (curTime > heiDongConfigData.EndShowTime.Value.Ticks)
                            {
                                ClickTips = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("JinxCommonPopup_PopupTips_UnknowMisson");
                                languagestr = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("JinxCommonPopup_PopupTips_UnknowMisson");
                                spriteName = "gender_unknow";
                                atlasTypes = AtlasTypes.Other;
                                isGo = false;
                            }
                        }
                    }


                    // isGo chooses between the jump button and the non-jump button, both with the
                    // same sprite and text.
                    if (isGo)
                    {
                        NormalGetWayButton.SetSprite(spriteName, atlasTypes);
                        NormalGetWayButton.SetUILabel(languagestr);
                        NormalGetWayButton.DoShow();
                    }
                    else
                    {
                        NormalGetWayButtonNotGo.SetSprite(spriteName, atlasTypes);
                        NormalGetWayButtonNotGo.SetUILabel(languagestr);
                        NormalGetWayButtonNotGo.DoShow();
                    }

                }
                break;
            // Unknow unlocks use the non-jump button, and any type not listed falls through to the
            // jump button in default.
            case ItemUnlockType.Unknow:
                {
                    var languagestr = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage(curData.UnlockConfig.JumpButtonName);
                    NormalGetWayButtonNotGo.SetSprite(curData.UnlockConfig.TypeSpriteName, curData.UnlockConfig.AtlasType);
                    NormalGetWayButtonNotGo.SetUILabel(languagestr);
                    NormalGetWayButtonNotGo.DoShow();
                }
                break;
            default:
                {
                    var languagestr = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage(curData.UnlockConfig.JumpButtonName);
                    NormalGetWayButton.SetSprite(curData.UnlockConfig.TypeSpriteName, curData.UnlockConfig.AtlasType);
                    NormalGetWayButton.SetUILabel(languagestr);
                    NormalGetWayButton.DoShow();
                }
                break;
        }
    }

    void OnClickEquipZuoLuo()
    {
        // Forwards curData to the matching public callback. The other two handlers below do the
        // same.
        OnClickEquiped?.Invoke(curData);
    }

    void OnClickBrokenZuoLuo()
    {
        OnClickSuoLong?.Invoke(curData);
    }

    void OnClickMeiLiUpZuoLuo()
    {
        OnClickMeiLiUp?.Invoke(curData);
    }

    //过期方法，已经没有这个功能了
    [System.Obsolete("过期方法，已经没有这个功能了")]
    void OnClickEffect() {
    }

    protected override void OnClickGetIt()
    {
        // Logs a buy click with the item id and the coin tag before the base class handles the
        // click.
        FlurryStatisticsGame.Weapon_Click_Buy(curData.UniqueIdInt, "coin");
        base.OnClickGetIt();
    }


    //成功强化后
    public void OnUpgradeSuccess() {
        // Refreshes only what an upgrade changes: the count label, the score using the owned
        // multiplier, and the own-button group. Calling CheckOwnButtonShow with no guide flag
        // shows the real cost again rather than FREE.
        RefreshGuiChe();


        float fScoreKernel = curData.UIFenShuJiaCheng;
        scoreMultipluer.SetValue(Mathf.RoundToInt(fScoreKernel * 100), x => $"+{x}%");



        CheckOwnButtonShow();
    }


    void RefreshOnSuccess() {
        // Does the same score and own-button refresh as OnUpgradeSuccess, without updating the
        // RefreshGuiChe label.
        float fScoreKernel = curData.UIFenShuJiaCheng;
        scoreMultipluer.SetValue(Mathf.RoundToInt(fScoreKernel * 100), x => $"+{x}%");
        CheckOwnButtonShow();
    }

    public void OnFinishBuyWeaponGuide()
    {
        // Ends the buy guide: the panel may close again, the guide close button appears, and the
        // buy guide is hidden.
        mCanCloseDetail = true;
        mUIView.ShowGuideCloseButton(true);
        mUIView.ShowGuideBuyWeapon(false);
    }

    public void OnFinishUpgradeWeaponGuide()
    {
        // Does the same as OnFinishBuyWeaponGuide, but for the upgrade guide.
        mCanCloseDetail = true;
        mUIView.ShowGuideCloseButton(true);
        mUIView.SetGuideUpgradeWeapon(false);
    }

}
