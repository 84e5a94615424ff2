/*
 * Drives a detail panel for one part. SetEquipmentDetail stores the part as curData, refreshes its
 * owned or locked status, and loads a pooled 3D model into the view's model parent asynchronously.
 * RefreshCurPartStatus chooses the owned or not-owned layout from IsOwnForSort. For locked parts
 * it first calls RefreshTips, which builds the localized, color-tagged ButtonTips and ClickTips
 * strings for the unlock type, and then sets up the get-way buttons from them. Three bindable
 * flags, linked to view methods in OnInite, toggle optional buttons. Private click handlers pass
 * user actions to the public Action fields, along with curData and the loaded model.
 */
using System;
using UnityEngine.UI;
using UnityEngine;
using BrireRel;

/// <summary>
/// Unity requires a ZBDetailUIView on the same GameObject whenever this component is added, so the
/// view type named in the base class is always present beside it.
/// </summary>
[RequireComponent(typeof(ZBDetailUIView))]
public class ZBDetailUIViewModel : ZBDetailUIViewModelBase<ZBDetailUIView, IPartData>
{
    [SerializeField] protected ZBXJUIController starUi;

    /// <summary>
    /// Progress-bar view models; every path through RefreshCurPartStatus hides both of them,
    /// whether the part is owned or not.
    /// </summary>
    [SerializeField] protected UIJinDuTiaoViewModel suiPianJinDu;
    [SerializeField] protected UIJinDuTiaoViewModel xinPianJinDu;

    /// <summary>
    /// All three flags start true; once OnInite links them to the view, writing Value through the
    /// SetCan* methods updates the matching button.
    /// </summary>
    BindableProperty<bool> mCanControlSpecailBone = new(true); //子挂点零件调节
    BindableProperty<bool> mCanControlSiWa = new(true); //子挂点捏脸
    BindableProperty<bool> mCanUploadImage = new(true); //上传贴图
    /// <summary>
    /// Pooled model instance currently shown for curData; it is returned to ShanZhiObjectPool
    /// before a replacement is loaded and is null while a load is pending.
    /// </summary>
    GameObject partModel;

    /// <summary>
    /// Text for the normal get-way button; RefreshTips builds it, and ShowNotOwnStatus may
    /// overwrite it for event-based unlock types before it reaches the label.
    /// </summary>
    string ButtonTips = "";

    /// <summary>
    /// Resolves the service through the factory on every read instead of caching it in a field.
    /// </summary>
    private ShanZhiManager dataService
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory()
                .GetShanZhiDataService();
        }
    }

    /// <summary>
    /// Base initialization runs first; then each bindable flag gets the view method that shows or
    /// hides its button as a listener.
    /// </summary>
    protected override void OnInite()
    {
        base.OnInite();

        mCanControlSpecailBone.AddEvent(mUIView.ShowSpecialBoneBtn);
        mCanControlSiWa.AddEvent(mUIView.ShowSiWaBtn);
        mCanUploadImage.AddEvent(mUIView.ShowUploadBtn);
    }

    #region event

    /// <summary>
    /// Subscribers are optional: each private click handler below invokes its action with ?. so a
    /// click with no subscriber does nothing.
    /// </summary>
    public Action OnClickEquipAll;

    public Action<IPartData> OnClickShowSpecailBone;

    public Action<IPartData> OnClickShowSiWa;

    public Action OnClickShengXingButton;

    public Action OnClickHeChengButton;

    public Action<IPartData, GameObject> OnClickUploadImageButton;

    public Action<IPartData> OnClickRefreshImageButton;

    #endregion


    /// <summary>
    /// Because this is async void, callers cannot await the model load; the pinjie and status UI
    /// update synchronously and the model appears once LoadShanZhi completes.
    /// </summary>
    public async void SetEquipmentDetail(IPartData partData)
    {
        // curData is written before the await so that a later call can be detected when this load
        // resumes.
        curData = partData;
        mUIView.SetPinJie(partData.PinJie);
        RefreshCurPartStatus();

        // The previous model goes back to the pool right away, so the old part is not displayed
        // while the new one loads.
        if (this.partModel != null) {
            MonoSingleton<ShanZhiObjectPool>.ShareSingleTon.RemoveShanZhi(this.partModel);
            this.partModel = null;
        }

        var partPath = partData.PartPrefabPath;
        var model = await MonoSingleton<ShanZhiObjectPool>.ShareSingleTon.LoadShanZhi(partPath);

        // Guards against overlapping calls: if part X is requested, then part Y before X's model
        // arrives, curData is Y when X's load resumes, so X's model is handed back to the pool and
        // discarded.
        if (curData != partData) {
            MonoSingleton<ShanZhiObjectPool>.ShareSingleTon.RemoveShanZhi(model);
            return;
        }

        // Two calls for the same part can both pass the check above; the second one to finish
        // releases the model stored by the first, so only one instance stays attached.
        if (this.partModel != null) {
            MonoSingleton<ShanZhiObjectPool>.ShareSingleTon.RemoveShanZhi(this.partModel);
        }

        this.partModel = model;
        NGUITools.SetLayer(model, 8);
        // Parenting under the view's model parent makes the local position, rotation and scale
        // below relative to that anchor.
        model.transform.parent = mUIView.GetPartModelParent();
        // Pose selection: ids starting with "h" get a fixed pose; otherwise the part's Locate
        // config is used; with no Locate, a fixed default pose with scale 300 applies.
        if (partData.UniqueId.StartsWith("h")) {
            model.transform.localPosition = new Vector3(0, 0, 0); //h
            model.transform.localEulerAngles = new Vector3(0, 30, 0);
            model.transform.localScale = Vector3.one * 3f; //h
        } else if (partData.Locate != null) {
            // Only x and y come from IconPocation; z is forced to 0.
            model.transform.localPosition =
                new Vector3(partData.Locate.IconPocation.x, partData.Locate.IconPocation.y, 0);
            model.transform.localEulerAngles = partData.Locate.IconAngles;
            model.transform.localScale = partData.Locate.IconScale;
        } else {
            model.transform.localPosition = new Vector3(0, 0, -30);
            model.transform.localEulerAngles = new Vector3(-73, -180, 33);
            model.transform.localScale = Vector3.one * 300;
        }

        // Naming the instance after UniqueId makes it identifiable in the scene hierarchy.
        model.name = partData.UniqueId;
    }

    /// <summary>
    /// The buff marker is shown for any type except NOTYPE; the description label is set in both
    /// cases.
    /// </summary>
    public void SetBuffStatus(NewBuffType buffType, string desc)
    {
        mUIView.SetHaveBuffStatus(buffType != NewBuffType.NOTYPE);
        mUIView.SetBuffIntorLab(desc);
    }

    /// <summary>
    /// A positive multiplier is shown as a rounded percentage, e.g. 0.25 becomes RoundToInt(25) =
    /// 25, shown as "+25%"; zero or negative hides the view.
    /// </summary>
    public void SetMultipluerUI(float FenShuJiaCheng)
    {
        if (FenShuJiaCheng > 0)
        {
            scoreMultipluer.SetValue(Mathf.RoundToInt(FenShuJiaCheng * 100), (int x) => { return $"+{x}%"; });
            scoreMultipluer.ShowView();
        }
        else
        {
            scoreMultipluer.HideView();
        }
    }


    /// <summary>
    /// Builds ButtonTips and ClickTips for a locked part from curData.UnlockConfig, using localized
    /// texts and inline color tags. When GameLanguageIP.isAR is set, most cases place the cost
    /// before the description, or put unLockText first.
    /// </summary>
    private void RefreshTips()
    {
        string description =
            JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService()
                .GetLanguage(curData.UnlockConfig.Desc);
        string getWayBtnTips =
            JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService()
                .GetLanguage(curData.UnlockConfig.JumpButtonName);
        string unLockText =
            JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("UNLOCK");
        // Raw cost text from the config; the Score, Combo and Perfect cases rewrite it as "current
        // / target", and the Dark and Light cases parse it as an int.
        string uiUnlockCost = curData.UnlockConfig.UIUnlockCost;

        //用于动态文字（伴随tips1不一定会显示）
        ClickTips = description;
        // These defaults survive for every unlock type that reaches the default case, including
        // the types handled separately in RefreshCurPartStatus.
        ButtonTips = getWayBtnTips;
        switch (curData.UnlockConfig.UnlockType)
        {
            // The level requirement is shown as "Lv." followed by the cost text; ClickTips adds
            // unLockText after it, or before it when isAR is set.
            case ItemUnlockType.JueSeLevel:
                if (GameLanguageIP.isAR)
                {
                    this.ButtonTips = "[00F4FFFF] Lv. [FFE163FF]" + uiUnlockCost;
                    ClickTips = unLockText + "[808080FF]  |   " + ButtonTips;
                }
                else
                {
                    this.ButtonTips = "[00F4FFFF] Lv. [FFE163FF]" + uiUnlockCost;
                    ClickTips = ButtonTips + "   [808080FF]|  [FFFFFFFF]" + unLockText;
                }

                break;
            // Event unlocks show the description alone, so both strings are identical.
            case ItemUnlockType.Event:
                ClickTips = "[00F4FFFF]" + description;
                ButtonTips = ClickTips;

                break;
            // Shows the localized times unit, the cost and today's join count. Example: with cost
            // "5" and 2 joins, the non-isAR button reads description, then "2 / 5" and the unit;
            // the isAR form lists unit, cost, then count.
            case ItemUnlockType.EventTimes:
                string timesStr = " " + JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService()
                    .GetLanguage("Unit_Times");
                var todayJoinNum = JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService()
                    .GetJoinEventNewTimes();
                if (GameLanguageIP.isAR)
                {
                    ButtonTips = String.Format("[00F4FFFF]{0}\n[FFFFFFFF]{1} {2} / {3}", description
                        , timesStr, uiUnlockCost, todayJoinNum);
                    ClickTips = String.Format("[00F4FFFF]{0}\n[FFFFFFFF]{1} [7E7E7EFF] -  [FFFFFFFF]{2} {3} / {4}",
                        description,
                        unLockText, timesStr, uiUnlockCost, todayJoinNum);
                }
                else
                {
                    ButtonTips = String.Format("[00F4FFFF]{0} [7E7E7EFF] |  [FFffffFF]{1} / {2} {3}", description,
                        todayJoinNum, uiUnlockCost, timesStr);
                    ClickTips = ButtonTips + " [7E7E7EFF] -[FFFFFFFF]  " + unLockText;
                }

                break;
            // int.Parse requires a numeric cost here, otherwise it throws. A completed dark-mode
            // level swaps ClickTips for the reward prompt while ButtonTips keeps the cost and
            // description.
            case ItemUnlockType.Dark:
                if (GameLanguageIP.isAR)
                {
                    ButtonTips = uiUnlockCost + " [7E7E7EFF] |   [FF0000FF]" + description;
                }
                else
                {
                    ButtonTips = "[FF0000FF]" + description + " [7E7E7EFF] |  [FFFFFFFF] " + uiUnlockCost;
                }

                if (GameLevelModeStatisticsServiceImpl.SharedGameStatisticsService()
                    .GetDarkModeLevelisCompelet(int.Parse(uiUnlockCost)))
                {
                    ClickTips = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService()
                        .GetLanguage("GO_DarkPage_GetTheReward");
                }
                else
                {
                    if (GameLanguageIP.isAR)
                    {
                        ClickTips = unLockText + "  [7E7E7EFF]- [FFFFFFFF] " + ButtonTips;
                    }
                    else
                    {
                        ClickTips = ButtonTips + " [7E7E7EFF] -[FFFFFFFF]  " + unLockText;
                    }
                }

                break;
            // Same layout as Dark, but completion is checked against the gold-city mode and a
            // different reward prompt is used.
            case ItemUnlockType.Light:
                if (GameLanguageIP.isAR)
                {
                    ButtonTips = uiUnlockCost + " [7E7E7EFF] |   [FF0000FF]" + description;
                }
                else
                {
                    ButtonTips = "[FF0000FF]" + description + " [7E7E7EFF] |  [FFFFFFFF] " + uiUnlockCost;
                }

                if (GameLevelModeStatisticsServiceImpl.SharedGameStatisticsService()
                    .GetGoldCityModeLevelisCompelet(int.Parse(uiUnlockCost)))
                {
                    ClickTips = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService()
                        .GetLanguage("GET_REWARD_IN_LIGHT");
                }
                else
                {
                    if (GameLanguageIP.isAR)
                    {
                        ClickTips = unLockText + "  [7E7E7EFF]- [FFFFFFFF] " + ButtonTips;
                    }
                    else
                    {
                        ClickTips = ButtonTips + " [7E7E7EFF] -[FFFFFFFF]  " + unLockText;
                    }
                }

                break;
            // The localized times unit follows the cost, or precedes it when isAR is set.
            case ItemUnlockType.WatchAd:
                string wTimesUnit =
                    JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("Unit_Times");

                if (GameLanguageIP.isAR)
                {
                    ButtonTips = wTimesUnit + " " + uiUnlockCost + " [7E7E7EFF] |  [00F4FFFF]" + description;
                    ClickTips = unLockText + " [7E7E7EFF] -[FFffffFF]  " + ButtonTips;
                }
                else
                {
                    ButtonTips = "[00F4FFFF]" + description + " [7E7E7EFF] |  [FFffffFF]" + uiUnlockCost + " " +
                                 wTimesUnit;
                    ClickTips = ButtonTips + " [7E7E7EFF] -[FFFFFFFF]  " + unLockText;
                }

                break;
            // Progress is shown against the target. Example: total score 1200 with cost "5000"
            // gives "1200 / 5000" in both strings.
            case ItemUnlockType.Score:
                uiUnlockCost =
                    $"{JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetTotalScore()} / {uiUnlockCost}";
                if (GameLanguageIP.isAR)
                {
                    ButtonTips = uiUnlockCost + " [7E7E7EFF] |  [FFE300FF]" + description;
                    ClickTips = unLockText + " [7E7E7EFF] -[FFffffFF]  " + ButtonTips;
                }
                else
                {
                    ButtonTips = "[FFE300FF]" + description + " [7E7E7EFF] |  [FFffffFF]" + uiUnlockCost;
                    ClickTips = ButtonTips + " [7E7E7EFF] -[FFFFFFFF]  " + unLockText;
                }

                break;
            // Same pattern as Score, using the total combo count as the current value.
            case ItemUnlockType.Combo:
                uiUnlockCost =
                    $"{JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().ReturnTotalComboCount()} / {uiUnlockCost}";
                if (GameLanguageIP.isAR)
                {
                    ButtonTips = uiUnlockCost + " [7E7E7EFF] |  [00F4FFFF]" + description;
                    ClickTips = unLockText + " [7E7E7EFF] -[FFffffFF]  " + ButtonTips;
                }
                else
                {
                    ButtonTips = "[00F4FFFF]" + description + " [7E7E7EFF] |  [FFffffFF]" + uiUnlockCost;
                    ClickTips = ButtonTips + " [7E7E7EFF] -[FFFFFFFF]  " + unLockText;
                }

                break;
            // NorMalTraveled, EasyTraveled and HellTraveled build the same strings from the raw
            // cost, with no current-progress prefix.
            case ItemUnlockType.NorMalTraveled:
                if (GameLanguageIP.isAR)
                {
                    ButtonTips = uiUnlockCost + " [7E7E7EFF] |  [FF7900FF]" + description;
                    ClickTips = unLockText + " [7E7E7EFF] -[FFffffFF]  " + ButtonTips;
                }
                else
                {
                    ButtonTips = "[FF7900FF]" + description + " [7E7E7EFF] |  [FFffffFF]" + uiUnlockCost;
                    ClickTips = ButtonTips + " [7E7E7EFF] -[FFFFFFFF]  " + unLockText;
                }

                break;
            case ItemUnlockType.EasyTraveled:
                if (GameLanguageIP.isAR)
                {
                    ButtonTips = uiUnlockCost + " [7E7E7EFF] |  [FF7900FF]" + description;
                    ClickTips = unLockText + " [7E7E7EFF] -[FFffffFF]  " + ButtonTips;
                }
                else
                {
                    ButtonTips = "[FF7900FF]" + description + " [7E7E7EFF] |  [FFffffFF]" + uiUnlockCost;
                    ClickTips = ButtonTips + " [7E7E7EFF] -[FFFFFFFF]  " + unLockText;
                }

                break;
            case ItemUnlockType.HellTraveled:
                if (GameLanguageIP.isAR)
                {
                    ButtonTips = uiUnlockCost + " [7E7E7EFF] |  [FF7900FF]" + description;
                    ClickTips = unLockText + " [7E7E7EFF] -[FFffffFF]  " + ButtonTips;
                }
                else
                {
                    ButtonTips = "[FF7900FF]" + description + " [7E7E7EFF] |  [FFffffFF]" + uiUnlockCost;
                    ClickTips = ButtonTips + " [7E7E7EFF] -[FFFFFFFF]  " + unLockText;
                }

                break;
            // Uses the raw cost with no progress prefix, laid out like Combo.
            case ItemUnlockType.Multiple:
                if (GameLanguageIP.isAR)
                {
                    ButtonTips = uiUnlockCost + " [7E7E7EFF] |  [00F4FFFF]" + description;
                    ClickTips = unLockText + " [7E7E7EFF] -[FFffffFF]  " + ButtonTips;
                }
                else
                {
                    ButtonTips = "[00F4FFFF]" + description + " [7E7E7EFF] |  [FFffffFF]" + uiUnlockCost;
                    ClickTips = ButtonTips + " [7E7E7EFF] -[FFFFFFFF]  " + unLockText;
                }

                break;
            // Same pattern as Score, using the total perfect count as the current value.
            case ItemUnlockType.Perfect:
                uiUnlockCost =
                    $"{JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().ReturnTotalPerfectCount()} / {uiUnlockCost}";
                if (GameLanguageIP.isAR)
                {
                    ButtonTips = uiUnlockCost + " [7E7E7EFF] |  [7DFF00FF]" + description;
                    ClickTips = unLockText + " [7E7E7EFF] -[FFffffFF]  " + ButtonTips;
                }
                else
                {
                    ButtonTips = "[7DFF00FF]" + description + " [7E7E7EFF] |  [FFffffFF]" + uiUnlockCost;
                    ClickTips = ButtonTips + " [7E7E7EFF] -[FFFFFFFF]  " + unLockText;
                }

                break;
            // The localized JumpButtonName serves as a format template: {0} receives the mode name
            // and {1} the cost. A template with other brace patterns makes string.Format throw.
            case ItemUnlockType.CheckPoint_Easy:
                var locName =
                    JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService()
                        .GetLanguage("ModeName_Travel_Easy");
                ButtonTips = string.Format(ButtonTips, locName, uiUnlockCost);
                if (GameLanguageIP.isAR)
                {
                    ClickTips = unLockText + " [7E7E7EFF] |[FFffffFF]  " + ButtonTips;
                }
                else
                {
                    ClickTips = ButtonTips + " [7E7E7EFF] |[FFFFFFFF]  " + unLockText;
                }

                break;
            // Same as CheckPoint_Easy with the normal-mode name.
            case ItemUnlockType.CheckPoint_Norm:
                locName = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService()
                    .GetLanguage("ModeName_Travel_Normal");
                ButtonTips = string.Format(ButtonTips, locName, uiUnlockCost);
                if (GameLanguageIP.isAR)
                {
                    ClickTips = unLockText + " [7E7E7EFF] |[FFffffFF]  " + ButtonTips;
                }
                else
                {
                    ClickTips = ButtonTips + " [7E7E7EFF] |[FFFFFFFF]  " + unLockText;
                }

                break;
            // Same as CheckPoint_Easy with the hard-mode name.
            case ItemUnlockType.CheckPoint_Hard:
                locName = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService()
                    .GetLanguage("ModeName_Travel_Hard");
                ButtonTips = string.Format(ButtonTips, locName, uiUnlockCost);
                if (GameLanguageIP.isAR)
                {
                    ClickTips = unLockText + " [7E7E7EFF] |[FFffffFF]  " + ButtonTips;
                }
                else
                {
                    ClickTips = ButtonTips + " [7E7E7EFF] |[FFFFFFFF]  " + unLockText;
                }

                break;
            // Other types keep the raw description and jump-button text assigned before the
            // switch.
            default:
                break;
        }
    }


    //每次打开详情都会刷新
    public void RefreshCurPartStatus()
    {
        // Owned layout: the normal get-way button is hidden, and the have-get marker shows only
        // when ShanZhiId differs from -1.
        void ShowOwnStatus()
        {
            NormalGetWayButton.DoHide();
            mUIView.ShowGobjHaveGet(curData.ShanZhiId != -1);
            mUIView.ShowGobjNotGet(false);
        }

        void ShowNotOwnStatus()
        {
            // RefreshTips must run first, because every case below reads or overrides the
            // ButtonTips and ClickTips it produces.
            RefreshTips();


            switch (curData.UnlockConfig.UnlockType)
            {
                // HuiZhang shows only the LeiLi button; the cost text is parsed as the id of the
                // config passed to it.
                case ItemUnlockType.HuiZhang:

                    NormalGetWayButton.DoHide();

                    var leiliConfig = JinxServiceFactory.SharedJinxServiceFactory().GetLeiLiDataManager()
                        .GetLeiLiConfig(IntTool.Parse(curData.UnlockConfig.UIUnlockCost));
                    LeiLiGetWayButton.RefreshHuiZhangUi(leiliConfig);
                    LeiLiGetWayButton.ShowView();
                    mUIView.ShowGetWayButton(true);

                    break;
                // Once the holiday has ended, both texts become the GuoWangHuodong string, the
                // GuoWang sprite is used and the get-way button is hidden; before that, the
                // config's sprite is kept and the button shown.
                case ItemUnlockType.LastHoliday:

                    if (JinxServiceFactory.SharedJinxServiceFactory().GetHuoDongService().IsRealEnd(true))
                    {
                        ButtonTips =
                            JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService()
                                .GetLanguage("GuoWangHuodong");
                        ClickTips = ButtonTips;
                        mUIView.ShowGetWayButton(false);
                        NormalGetWayButton.SetSprite("GuoWang", AtlasTypes.Jinx_UI_Player0824);
                    }
                    else
                    {
                        mUIView.ShowGetWayButton(true);
                        NormalGetWayButton.SetSprite(curData.UnlockConfig.TypeSpriteName, curData.UnlockConfig.AtlasType);
                    }

                    NormalGetWayButton.SetUILabel(ButtonTips);
                    NormalGetWayButton.DoShow();
                    LeiLiGetWayButton.HideView();
                    break;
                // Same branching as LastHoliday, but the end check comes from the Elephont data
                // manager.
                case ItemUnlockType.ElephontEvent:
                    if (JinxServiceFactory.SharedJinxServiceFactory().GetElephontDataManager().IsRealEnd())
                    {
                        ButtonTips =
                            JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService()
                                .GetLanguage("GuoWangHuodong");
                        ClickTips = ButtonTips;
                        mUIView.ShowGetWayButton(false);
                        NormalGetWayButton.SetSprite("GuoWang", AtlasTypes.Jinx_UI_Player0824);
                    }
                    else
                    {
                        mUIView.ShowGetWayButton(true);
                        NormalGetWayButton.SetSprite(curData.UnlockConfig.TypeSpriteName, curData.UnlockConfig.AtlasType);
                    }

                    NormalGetWayButton.SetUILabel(ButtonTips);
                    NormalGetWayButton.DoShow();
                    LeiLiGetWayButton.HideView();
                    break;
                case ItemUnlockType.FreeQianDao:
                    // Inverted compared with the cases above: the config sprite and button appear
                    // only when the JieFaLaoZi result matches this exact literal; any other result
                    // falls back to the GuoWang text and sprite.
                    if (FaLaoHuHang.JieFaLaoZi(JinxServiceFactory.SharedJinxServiceFactory()
                            .GetLuckyNumberHDDataManager().GetIsActiveEvent()) == "LuckyNumber2023")
                    {
                        mUIView.ShowGetWayButton(true);
                        NormalGetWayButton.SetSprite(curData.UnlockConfig.TypeSpriteName, curData.UnlockConfig.AtlasType);
                    }
                    else
                    {
                        ButtonTips =
                            JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService()
                                .GetLanguage("GuoWangHuodong");
                        ClickTips = ButtonTips;
                        mUIView.ShowGetWayButton(false);
                        NormalGetWayButton.SetSprite("GuoWang", AtlasTypes.Jinx_UI_Player0824);
                    }

                    NormalGetWayButton.SetUILabel(ButtonTips);
                    NormalGetWayButton.DoShow();
                    LeiLiGetWayButton.HideView();
                    break;
                // Starts from the config's sprite, with the button shown only if JumpWay is not
                // None. A time-limited reward can override all three.
                case ItemUnlockType.HeiDong:
                    string str = curData.UnlockConfig.TypeSpriteName;
                    AtlasTypes types = curData.UnlockConfig.AtlasType;
                    bool showbtn = curData.UnlockConfig.JumpWay != JumpWay.None;

                    var reward = JinxServiceFactory.SharedJinxServiceFactory().GetHeiDongDataManager()
                        .GetHaveTimeLimitReward(curData.UnlockConfig.UIUnlockCost);

                    if (reward != null)
                    {
                        // The converted server time is compared with DateTime.Ticks values, so it
                        // must be in the same tick units.
                        var time = FaLaoHuHang.JieFaLaoChang(
                            JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime());

                        // Before the reward's show window: both texts become the unknown-mission
                        // string, the gender_unknow sprite is used and the button is hidden. A
                        // null bound skips that side of the check.
                        if (reward.StartShowTime != null && time < reward.StartShowTime.Value.Ticks)
                        {
                            ClickTips = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService()
                                .GetLanguage("JinxCommonPopup_PopupTips_UnknowMisson");
                            ButtonTips = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService()
                                .GetLanguage("JinxCommonPopup_PopupTips_UnknowMisson");
                            str = "gender_unknow";
                            types = AtlasTypes.Other;
                            showbtn = false;   
                        }
                        else if (reward.EndShowTime != null && time > reward.EndShowTime.Value.Ticks)
                        {
                            // After the show window ends, the same unknown-mission override
                            // applies; a time inside the window, or a null reward, keeps the
                            // config values.
                            ClickTips = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService()
                                .GetLanguage("JinxCommonPopup_PopupTips_UnknowMisson");
                            ButtonTips = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService()
                                .GetLanguage("JinxCommonPopup_PopupTips_UnknowMisson");
                            str = "gender_unknow";
                            types = AtlasTypes.Other;
                            showbtn = false; 
                        }
                    }

                    // The sprite, label and button are applied only after the window checks, so
                    // the overrides above take effect.
                    NormalGetWayButton.SetSprite(str, types);
                    NormalGetWayButton.SetUILabel(ButtonTips);
                    NormalGetWayButton.DoShow();
                    LeiLiGetWayButton.HideView();
                    mUIView.ShowGetWayButton(showbtn);
                    break;
                // Any other type uses the config sprite and the RefreshTips label, with the button
                // shown only when the config has a jump target.
                default:
                    NormalGetWayButton.SetSprite(curData.UnlockConfig.TypeSpriteName, curData.UnlockConfig.AtlasType);
                    NormalGetWayButton.SetUILabel(ButtonTips);
                    NormalGetWayButton.DoShow();
                    LeiLiGetWayButton.HideView();

                    mUIView.ShowGetWayButton(curData.UnlockConfig.JumpWay != JumpWay.None);
                    break;
            }


            // Shared tail for every not-owned case: the not-got marker is shown and the try button
            // appears only when ShanZhiId is not -1.
            mUIView.ShowGobjHaveGet(false);
            mUIView.ShowGobjNotGet(true);
            mUIView.ShowTryButton(!(curData.ShanZhiId == -1));
        }

        void HideJinDuWhenNotOwned()
        {
            xinPianJinDu.HideView();
            suiPianJinDu.HideView();
        }

        void HideJinDuWhenOwned()
        {
            xinPianJinDu.HideView();
            suiPianJinDu.HideView();
        }

        // The equipped tag is always hidden first; IsOwnForSort then picks one of the two layouts,
        // and both paths end with the progress bars hidden.
        mUIView.ShowEquipedTag(false);
        if (curData.IsOwnForSort)
        {
            ShowOwnStatus();
            HideJinDuWhenOwned();
        }
        else
        {
            ShowNotOwnStatus();
            HideJinDuWhenNotOwned();
        }
    }

    public void SetEquipmentName(string TZName)
    {
        // Only forwards the name to the view; nothing is stored here.
        mUIView.SetPartName(TZName);
    }

    #region 按钮响应

    private void ClickEquipAll()
    {
        OnClickEquipAll?.Invoke();
    }

    public void SetToXiaoDaoHangChild(Transform target)
    {
        // Delegates reparenting to the view.
        mUIView.SetToXiaoDaoHangChild(target);
    }

    public void SetCanControlSpecailBone(bool can)
    {
        // Setting Value triggers the view listener registered in OnInite.
        mCanControlSpecailBone.Value = (can);
    }

    public void SetCanControlSiWa(bool can)
    {
        mCanControlSiWa.Value = (can);
    }

    public void SetCanUploadImage(bool can)
    {
        mCanUploadImage.Value = (can);
    }

    private void ClickShowSpecailBone()
    {
        OnClickShowSpecailBone?.Invoke(curData);
    }

    private void ClickShowSiWa()
    {
        OnClickShowSiWa?.Invoke(curData);
    }

    private void OnClickShengXing()
    {
        OnClickShengXingButton?.Invoke();
    }

    private void OnClickHeCheng()
    {
        OnClickHeChengButton?.Invoke();
    }


    /// <summary>
    /// partModel is null while SetEquipmentDetail is still loading, so subscribers can receive a
    /// null model.
    /// </summary>
    private void OnClickUpload()
    {
        OnClickUploadImageButton?.Invoke(curData, partModel);
    }

    private void OnClickRefreshImage()
    {
        OnClickRefreshImageButton?.Invoke(curData);
    }

    #endregion
}
