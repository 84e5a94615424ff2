/*
 * Drives a daily-mission page where accumulated coffee unlocks a fixed sequence of weapon models,
 * one model per child of WeaponParent. ShowDailyMissionPage picks which child to display, then
 * RefreshNeedShowWeapon and RefreshMissionInfo fill the weapon panel, the unlock button state and
 * the task panel from the service singletons. Each child maps to a record in DailyMissionWeapon
 * through the digits in its object name. The first child whose record fails the ownership check is
 * the exchange target. Claiming task coffee animates the progress slider and label, and exchanging
 * opens a reward popup that then either reopens the page or closes it, depending on IsInHome.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using BrireRel;
using UnityEngine;

public class DailyMissionPageController : MonoBehaviour
{

    #region Inspector
    [SerializeField]
    private UILabel SprWeaponPinJie;
    [SerializeField]
    private UILabel LabWeaponAtk;
    [SerializeField]
    private UILabel LabWeaponMult;
    [SerializeField]
    private UILabel LabChangeSlider;
    [SerializeField]
    private UILabel LabWeaponName;
    [SerializeField]
    private UILabel WeaponOrder;
    [SerializeField]
    private UILabel LabUnlockBefor;
    [SerializeField]
    private UILabel LabAtkLimit;
    [SerializeField]
    private UISlider CoffeeChangeSlider;
    [SerializeField]
    private GameObject GobjGot;
    [SerializeField]
    private GameObject UnlockBeforTips;
    [SerializeField]
    private GameObject GetWeaponBtn;
    [SerializeField]
    private GameObject ExchangeWeaponTips;
    [SerializeField]
    private GameObject MaxAtkTips;
    [SerializeField]
    private GameObject GobjMissionInfo;
    [SerializeField]
    private GameObject GobjJinDu;
    [SerializeField]
    private GameObject GobjGetAllTips;
    [SerializeField]
    private GameObject GobjChangeWeaponBtn;
    [SerializeField]
    private GameObject GobjWaitNextDay;
    [SerializeField]
    private Transform WeaponParent;
    [SerializeField] GameObject NextWeaponGuidePoint;
    #endregion


    /// <summary>
    /// Index of the child currently displayed. It can differ from CurNeedExchangeWeaponObjIndex
    /// while the player browses with NextWeapon/PreviousWeapon.
    /// </summary>
    int NeedShowWeaponObjIndex;

    /// <summary>
    /// Stored by ShowDailyMissionPage and invoked at most once, from CloseWindow, which then clears
    /// it.
    /// </summary>
    Action AndroidReturnBtnCallBack;
    Action RefreshWeaponCallBack;
    /// <summary>
    /// Invoked after each coffee claim and after an exchange made at home. CloseWindow clears it
    /// without invoking it.
    /// </summary>
    Action RefreshHomeBtnNewCallBack;

    #region Property
    /// <summary>
    /// Each of these properties asks the factory again on every access, so nothing here caches a
    /// service.
    /// </summary>
    AudioService mAudioService => JinxServiceFactory.SharedJinxServiceFactory().GetAudioService();
    ZuoLuoManager m_WeaponService => JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService();
    JinxUserInfoService _UserInfoService => JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService();
    JinxDailyTaskServiceImpl CurDailyTaSev => JinxServiceFactory.SharedJinxServiceFactory().GetJinxDailyTaskService();
    QuaviRiaDataService _quaviRiaDataService => JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService();
    /// <summary>
    /// Scans the children in order and returns the first whose record fails the ownership test
    /// (FaLaoHuHang.JieFaLaoZi of IsOwn compared with UniqueId plus "_8888"). For example, if
    /// children 0 and 1 pass and child 2 fails, the result is 2. If every record passes, it falls
    /// back to 0.
    /// </summary>
    int CurNeedExchangeWeaponObjIndex
    {
        get
        {
            int Index = 0;
            for (int i = 0; i < WeaponParent.childCount; i++)
            {
                var ZhuoLuoId = DailyMissionWeapon[GetWeaponId(i)];
                //没有解锁
                if (!FaLaoHuHang.JieFaLaoZi(ZhuoLuoId.IsOwn).Equals(ZhuoLuoId.UniqueId + "_8888"))
                {
                    Index = i;
                    break;
                }
            }
            return Index;
        }
    }
    /// <summary>
    /// The record that the exchange button, cost checks and slider always target, whichever child
    /// is on screen.
    /// </summary>
    ZuoLuoData CurNeedExchangeWeapon => DailyMissionWeapon[GetWeaponId(CurNeedExchangeWeaponObjIndex)];
    /// <summary>
    /// 每日任务坐骑 
    /// <para>key = int新Id value = ZuoLuoData</para>
    /// </summary>
    IDictionary<int, ZuoLuoData> DailyMissionWeapon => m_WeaponService.GetDailyCoffeZuoLuoDatas();
    /// <summary>
    /// Read fresh on every access, so values read after AddUserCoffeeCount reflect the new total.
    /// </summary>
    int UserHaveCoffeeCount
    {
        get
        {
            return _UserInfoService.GetUserHaveCoffeeCount();
        }
    }
    #endregion

    public void ShowDailyMissionPage(System.Action _androidReturnBtnCallBack, Action GetWeaponCallBack
                          , Action GetCoffeeCallBack, int WeaponId, bool isInHome)
    {
        // Today's tasks are refreshed first, so the reads in RefreshMissionInfo below see the
        // current day.
        CurDailyTaSev.RefreshTodayDailyTask();

        NeedShowWeaponObjIndex = CurNeedExchangeWeaponObjIndex;
        // Outside home, when the player cannot yet afford the exchange target and WeaponId is one
        // of the daily records, the page opens on the child whose name digits equal WeaponId.
        // Otherwise it opens on the exchange target.
        if (!isInHome)
        {
            if (UserHaveCoffeeCount < CurNeedExchangeWeapon.UnlockConfig.UnlockCost.JieFaLaoZheng()
                && DailyMissionWeapon.ContainsKey(WeaponId))
            {
                for (int i = 0; i < WeaponParent.childCount; i++)
                {
                    if (GetWeaponId(i) == WeaponId)
                    {
                        NeedShowWeaponObjIndex = i;
                        break;
                    }
                }
            }
        }
        RefreshNeedShowWeapon();
        RefreshMissionInfo();

        gameObject.SetActive(true);
        RefreshWeaponCallBack = GetWeaponCallBack;
        RefreshHomeBtnNewCallBack = GetCoffeeCallBack;

        IsInHome = isInHome;
        AndroidReturnBtnCallBack = _androidReturnBtnCallBack;
        // Hands CloseWindow to QiXunADManager.SetonClickAndBackBth, so the registered back/click
        // path closes this page.
        QiXunADManager.SetonClickAndBackBth(CloseWindow);

        // The analytics flag is whether the highest owned ZuoLuoMeiLi level is at least 2. The
        // same condition also gates the unlock event.
        FlurryStatisticsGame.Guide_FirstTimeEnterDailyTaskPage(m_WeaponService.GetOwnMaxLevelZuoLuoMeiLi() >= 2);
        if (m_WeaponService.GetOwnMaxLevelZuoLuoMeiLi() >= 2)
        {
            FlurryStatisticsGame.Guide_FirstTimeUnlockDailyTask();
        }

        NextWeaponGuidePoint.SetActive(false);
        // Set while the page is open. CloseWindow sets it back to false.
        GuidePanleSFX.StopALLNoise = true;

        // The guide runs only when the old guide flow is off and the DailyCoffee guide is not yet
        // finished.
        if (!JinxServiceFactory.isOldGuide &&
            !ElmeTiaNeiHan.GetXiaoBaiAllWan(ElmeTiaXiaoBaiModule.DailyCoffee))
        {
            StartGuide();
        }
    }

    /// <summary>
    /// Hides every model before showing one, so exactly one child stays active.
    /// </summary>
    void RefreshNeedShowWeapon()
    {
        CloseAllWeaponModel();
        RefreshWeaponInfo(DailyMissionWeapon[GetWeaponId(NeedShowWeaponObjIndex)]);
        ShowWeaponModel(NeedShowWeaponObjIndex);
        mAudioService.PlayYinXiao("SFX_TaskIn", 0.6f);
    }

    #region 武器模型
    void ShowWeaponModel(int Index)
    {
        WeaponParent.GetChild(Index).gameObject.SetActive(true);
    }
    void CloseAllWeaponModel()
    {
        for (int i = 0; i < WeaponParent.childCount; i++)
        {
            WeaponParent.GetChild(i).gameObject.SetActive(false);
        }
    }
    #endregion

    #region 武器信息
    /// <summary>
    /// The panel, name and order describe the displayed weapon, but the slider always measures
    /// progress toward the exchange target's UIUnlockCost.
    /// </summary>
    void RefreshWeaponInfo(ZuoLuoData CurrentWeapon)
    {
        SetWeaponInfo(CurrentWeapon);
        SetChangeSlider(int.Parse(CurNeedExchangeWeapon.UnlockConfig.UIUnlockCost));
        RefreshGetWeaponBtn(FaLaoHuHang.JieFaLaoZi(CurrentWeapon.IsOwn).Equals(CurrentWeapon.UniqueId + "_8888"));
        SetWeaponName(_quaviRiaDataService.GetLanguage(CurrentWeapon.PartName));
        SetWeaponOrder(GetWeaponOrder(CurrentWeapon));
    }

    /// <summary>
    /// 设置武器面板
    /// </summary>
    /// <param name="CurWeapon"></param>
    void SetWeaponInfo(ZuoLuoData CurWeapon)
    {
        SprWeaponPinJie.SetPinJieLabel(CurWeapon.PinJie);
        // Shown as initial value over top value, using the UI fields.
        LabWeaponAtk.SetTextEx(CurWeapon.UIChuShiMeiLi.ToString() + " / " + CurWeapon.UITopMeiLi.ToString());
        // The bonus fraction is shown as a rounded percentage, e.g. 0.25 becomes "+25%".
        LabWeaponMult.SetTextEx("+" + Mathf.RoundToInt(CurWeapon.UITopFenShuJiaCheng * 100).ToStringEX() + "%");
    }

    int TweenHaveCoffee;
    void SetChangeSlider(int needCount)
    {
        // Seeds the tween counter so TweenExchangeSlider animates from the count shown here.
        TweenHaveCoffee = UserHaveCoffeeCount;
        // Ratio of owned to needed coffee, e.g. 30 owned of 120 gives 0.25.
        CoffeeChangeSlider.value = (float)UserHaveCoffeeCount / (float)needCount;
        LabChangeSlider.SetTextEx(UserHaveCoffeeCount.ToString() + " / " + needCount.ToString());
    }
    void SetWeaponName(string WeaponName)
    {
        LabWeaponName.SetTextEx(WeaponName);
    }
    void SetWeaponOrder(string Order)
    {
        WeaponOrder.SetTextEx(Order);
    }
    /// <summary>
    /// Precedence: all collected shows GobjGot. Enough coffee for the exchange target shows
    /// GetWeaponBtn, whichever child is displayed. An owned displayed weapon shows GobjGot. An
    /// unowned one whose previous child is also unowned shows UnlockBeforTips. Anything else shows
    /// the progress object GobjJinDu.
    /// </summary>
    void RefreshGetWeaponBtn(bool IsOwnWeapon)
    {
        if (!m_WeaponService.IsGotAllDailyCoffeeZuoLuos())
        {
            //可解锁
            if (UserHaveCoffeeCount >= CurNeedExchangeWeapon.UnlockConfig.UnlockCost.JieFaLaoZheng())
            {
                ShowGobjGetWeaponBtn(GetWeaponBtn);
            }
            //已解锁
            else if (IsOwnWeapon)
            {
                ShowGobjGetWeaponBtn(GobjGot);
            }
            //未解锁
            else
            {
                //当前坐骑不是第一个
                if (NeedShowWeaponObjIndex > 0)
                {
                    var LastWeapon = DailyMissionWeapon[GetWeaponId(NeedShowWeaponObjIndex - 1)];
                    //上一个坐骑未解锁
                    if (!FaLaoHuHang.JieFaLaoZi(LastWeapon.IsOwn).Equals(LastWeapon.UniqueId + "_8888"))
                    {
                        //先解锁上一只X
                        var Tip = _quaviRiaDataService.GetLanguage("DailyCoffee_BtnName_ExchangeLastWeapon");
                        var Order = GetWeaponOrder(LastWeapon);
                        var Name = _quaviRiaDataService.GetLanguage(LastWeapon.PartName);
                        // For GameLanguageIP.isAR the weapon name comes first and the tip last,
                        // which reverses the order used for other languages.
                        if (GameLanguageIP.isAR)
                        {
                            LabUnlockBefor.SetTextEx(Name + "\n" + Order + " " + Tip);
                        }
                        else
                        {
                            LabUnlockBefor.SetTextEx(Tip + "\n" + Order + " " + Name);
                        }
                        ShowGobjGetWeaponBtn(UnlockBeforTips);
                    }
                    else
                    {
                        ShowGobjGetWeaponBtn(GobjJinDu);
                    }
                }
                else
                {
                    ShowGobjGetWeaponBtn(GobjJinDu);
                }
   
            }
        }
        else
        {
            ShowGobjGetWeaponBtn(GobjGot);
        }
    }

    /// <summary>
    /// Activates exactly one of the four state objects. The change-weapon button shows whenever the
    /// get button does not.
    /// </summary>
    void ShowGobjGetWeaponBtn(GameObject target)
    {
        GetWeaponBtn.SetActiveEx(GetWeaponBtn.Equals(target));
        UnlockBeforTips.SetActiveEx(UnlockBeforTips.Equals(target));
        GobjGot.SetActiveEx(GobjGot.Equals(target));
        GobjJinDu.SetActiveEx(GobjJinDu.Equals(target));
        GobjChangeWeaponBtn.SetActiveEx(!GetWeaponBtn.Equals(target));
    }

    /// <summary>
    /// Precedence: all collected, then enough coffee, then a highest owned level below the target's
    /// ChuShiMeiLi (shows the required value), then both of today's rewards claimed, and otherwise
    /// the two task rows.
    /// </summary>
    void RefreshMissionInfo()
    {
        if (!m_WeaponService.IsGotAllDailyCoffeeZuoLuos())
        {
            var NeedCoffeeCount = CurNeedExchangeWeapon.UnlockConfig.UnlockCost.JieFaLaoZheng();

            if (UserHaveCoffeeCount >= NeedCoffeeCount)
            {
                ShowMissionInfoGobj(ExchangeWeaponTips);
            }
            else if (m_WeaponService.GetOwnMaxLevelZuoLuoMeiLi() < CurNeedExchangeWeapon.ChuShiMeiLi.JieFaLaoZheng())
            {
                var tips = _quaviRiaDataService.GetLanguage("DailyCoffee_Tips_AtkLimit");
                if (GameLanguageIP.isAR)
                {
                    LabAtkLimit.SetTextEx(CurNeedExchangeWeapon.UIChuShiMeiLi.ToStringEX() + " =< " + tips);
                }
                else
                {
                    LabAtkLimit.SetTextEx(tips + " >= " + CurNeedExchangeWeapon.UIChuShiMeiLi.ToStringEX());
                }
                ShowMissionInfoGobj(MaxAtkTips);
            }
            else if (CurDailyTaSev.ISGetToadyPingGanReward() && CurDailyTaSev.ISGetToadyQuWeiReward())
            {
                ShowMissionInfoGobj(GobjWaitNextDay);
            }
            else
            {
                // The task rows depend on child order: child 0 is bound to the PingGan task and
                // child 1 to the QuWei task.
                SetDailyMission(GobjMissionInfo.transform.GetChild(0).gameObject, CurDailyTaSev.GetTodayPingGanTask());
                SetDailyMission(GobjMissionInfo.transform.GetChild(1).gameObject, CurDailyTaSev.GetTodayQuWeiTask());
                ShowMissionInfoGobj(GobjMissionInfo);
            }
        }
        else
        {
            ShowMissionInfoGobj(GobjGetAllTips);

        }

    }

    void ShowMissionInfoGobj(GameObject Target)
    {
        ExchangeWeaponTips.SetActiveEx(ExchangeWeaponTips.Equals(Target));
        MaxAtkTips.SetActiveEx(MaxAtkTips.Equals(Target));
        GobjMissionInfo.SetActiveEx(GobjMissionInfo.Equals(Target));
        GobjGetAllTips.SetActiveEx(GobjGetAllTips.Equals(Target));
        GobjWaitNextDay.SetActiveEx(GobjWaitNextDay.Equals(Target));

    }
    #endregion

    #region BtnEvents

    /// <summary>
    /// Wraps to the first child. With 5 children, index 4 advances to 5 and resets to 0. The bound
    /// is the larger of the record count and the child count.
    /// </summary>
    void NextWeapon()
    {
        NeedShowWeaponObjIndex++;
        //如果超过
        var ChildCount = Math.Max(DailyMissionWeapon.Count, WeaponParent.childCount);
        if (NeedShowWeaponObjIndex >= ChildCount)
        {
            NeedShowWeaponObjIndex = 0;
        }
        RefreshNeedShowWeapon();
        // While the guide is active, moving to the next weapon launches guide step 3 and hides the
        // pointer from step 1.
        if (isInGuide)
        {
            ShowGuide2();
            NextWeaponGuidePoint.SetActive(false);
        }
    }

    /// <summary>
    /// Going below 0 wraps to the last index, computed from the same bound as NextWeapon.
    /// </summary>
    void PreviousWeapon()
    {
        NeedShowWeaponObjIndex--;
        //如果超过
        var ChildCount = Math.Max(DailyMissionWeapon.Count, WeaponParent.childCount);
        if (NeedShowWeaponObjIndex < 0)
        {
            NeedShowWeaponObjIndex = ChildCount - 1;
        }
        RefreshNeedShowWeapon();
    }

    #endregion

    #region MissionItem
    /// <summary>
    /// Fills one task row. DailyTaskShuxing 0 selects PingGan progress and reward state, and any
    /// other value selects QuWei.
    /// </summary>
    void SetDailyMission(GameObject Target, JinxDailyTask CurNeedSetDailyTask)
    {
        if (Target.GetComponent<DailyMissionItemBar>())
        {
            var DailyBar = Target.GetComponent<DailyMissionItemBar>();

            var Rewardcoffeecount = CurNeedSetDailyTask.RewardCoffCount;

            int JinduValue;
            //平干
            if (CurNeedSetDailyTask.DailyTaskShuxing == 0)
            {
                JinduValue = CurDailyTaSev.GetCurPingGanJindu();
            }
            else//趣味
            {
                JinduValue = CurDailyTaSev.GetCurQuWeiJindu();
            }
            var TargetCount = CurNeedSetDailyTask.TargetCount;
            // Progress is capped at the target, so 12 of 10 shows "10 / 10" with a full bar.
            if (JinduValue > TargetCount)
            {
                JinduValue = TargetCount;
            }
            var fillAmount = ((float)JinduValue / (float)TargetCount);

            var IntroContent = CurNeedSetDailyTask.TaskIntro;
            bool IsGetCoffee;
            //平干
            if (CurNeedSetDailyTask.DailyTaskShuxing == 0)
            {
                IsGetCoffee = CurDailyTaSev.ISGetToadyPingGanReward();
            }
            else//趣味
            {
                IsGetCoffee = CurDailyTaSev.ISGetToadyQuWeiReward();
            }

            //刷新任务点击回调
            DailyBar.SetGetCoffeeCallBack(GetCoffeeCallBack);
            // The claim callback is registered first, so a claim made from this row returns to
            // GetCoffeeCallBack on this page.
            DailyBar.SetTodayDailyTask(CurNeedSetDailyTask);
            DailyBar.SetJinduSlider(fillAmount);
            DailyBar.SetJinDuLab(JinduValue.ToString() + " / " + TargetCount.ToString());
            DailyBar.SetLabMissionContent(IntroContent, TargetCount);
            DailyBar.SetGanGetCoffeeCount(Rewardcoffeecount);
            DailyBar.RefreshButton(IsGetCoffee);
            DailyBar.RefreshCanGetRedpoint();
        }
        else
        {
            // When the row lacks the component, nothing is filled in and only a log line is
            // written.
            Debug.Log(Target.name + "没有挂DailyMissionItemBar脚本！！！！");
        }
    }

    #endregion

    /// <summary>
    /// Order matters: the home callback runs first, then the display snaps back to the exchange
    /// target, and the coffee is added before the tween reads the new total.
    /// </summary>
    void GetCoffeeCallBack(int MissionCanGetCoffeeCount)
    {
        //刷新间接回调
        RefreshHomeBtnNewCallBack?.Invoke();

        #region 执行数值计算并刷新显示
        //如果当前任务坐骑不是正在显示的坐骑，则刷新回当前任务坐骑
        if (NeedShowWeaponObjIndex != CurNeedExchangeWeaponObjIndex)
        {
            NeedShowWeaponObjIndex = CurNeedExchangeWeaponObjIndex;
            RefreshNeedShowWeapon();
        }

        //增加咖啡豆Label的显示
        _UserInfoService.AddUserCoffeeCount(MissionCanGetCoffeeCount);

        //CanExchangeWeapon
        var CurCoroutines = "TweenExchangeSlider";
        // The coroutine was started by name, so stopping it by name cancels an animation still
        // running from an earlier claim before a new one starts.
        StopCoroutine(CurCoroutines);
        StartCoroutine(CurCoroutines);
        #endregion
    }

    /// <summary>
    /// Tweens the slider toward the new ratio and TweenHaveCoffee toward the new total over 0.5 s.
    /// After a further 0.2 s it redraws the weapon if the total now covers the cost, and it always
    /// redraws the mission panel.
    /// </summary>
    IEnumerator TweenExchangeSlider()
    {
        int NeedCoffeeCount = int.Parse(CurNeedExchangeWeapon.UnlockConfig.UIUnlockCost);
        int HaveCoffee = UserHaveCoffeeCount;
        float TweenTime = 0.5f;
        DOTween.To(() => CoffeeChangeSlider.value, x => CoffeeChangeSlider.value
                    = x, (float)HaveCoffee / NeedCoffeeCount, TweenTime);

        DOTween.To(() => TweenHaveCoffee, x => TweenHaveCoffee = x, HaveCoffee, TweenTime).OnUpdate(UpdateLabHaveCoffee);

        mAudioService.PlaytAudio("SFX_ExpUp");
   
        yield return new WaitForSeconds(TweenTime + 0.2f);
        if (HaveCoffee >= CurNeedExchangeWeapon.UnlockConfig.UnlockCost.JieFaLaoZheng())
        {
            RefreshNeedShowWeapon();
        }
        RefreshMissionInfo();


    }
    /// <summary>
    /// Runs on each tween update and writes the intermediate TweenHaveCoffee value, so the label
    /// counts up with the slider.
    /// </summary>
    void UpdateLabHaveCoffee()
    {
        int NeedCoffeeCount = int.Parse(CurNeedExchangeWeapon.UnlockConfig.UIUnlockCost);
        LabChangeSlider.SetTextEx(string.Format(JinxServerTimeServiceImpl.cultureInfo, "{0} / " + NeedCoffeeCount.ToString(), Convert.ToInt32(TweenHaveCoffee)));
    
    }
    #region 开始结束（开始的过场动画，结束的过程动画）

    /// <summary>
    /// Runs the return and weapon callbacks once each and clears them. Destroy takes effect at the
    /// end of the frame, so the flag reset after it still runs.
    /// </summary>
    void CloseWindow()
    {
        if (AndroidReturnBtnCallBack != null)
        {
            AndroidReturnBtnCallBack();
            AndroidReturnBtnCallBack = null;
        }
        if (RefreshWeaponCallBack != null)
        {
            RefreshWeaponCallBack();
            RefreshWeaponCallBack = null;
        }
        if (RefreshHomeBtnNewCallBack != null)
        {
            RefreshHomeBtnNewCallBack = null;
        }
        Destroy(gameObject);
        GuidePanleSFX.StopALLNoise = false;
    }

    /// <summary>
    /// Checks the exchange target, not the displayed weapon. Without enough coffee it shows only a
    /// popup.
    /// </summary>
    void ClickGetWeapon()
    {


        // Captured before the reward flow, so the analytics calls and the reward refer to the same
        // record.
        var WantExWeapon = CurNeedExchangeWeapon;
        if (UserHaveCoffeeCount < CurNeedExchangeWeapon.UnlockConfig.UnlockCost.JieFaLaoZheng())
        {
            var Tips = _quaviRiaDataService.GetLanguage("DailyCoffee_Tips_CoffeeNotEnough");
            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopup(Tips);

        }
        else
        {
            JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().CleanUserGotCoffee();
            FlurryStatisticsGame.Get_DailyWeapon_Success_Detail(WantExWeapon.UniqueIdInt);
            FlurryStatisticsGame.Get_Weapon_Success_Detail(WantExWeapon.UniqueIdInt, "DailyMission");

            // The reward is one unit whose type is the target's UniqueId.
            JinxReward jr = new JinxReward
            {
                rewardType = WantExWeapon.UniqueId,
                rewardCount = 1
            };

            if (IsInHome)
            {
                NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_HIDE_PLAYER_MODEL);
            }

            // When the popup finishes, the page reactivates. At home it recomputes the exchange
            // target and redraws; elsewhere it closes.
            chestPlayingUIManager.chestPlayingUIManagerInstance.ChestRwdShowNEW(jr, () =>
            {
                gameObject.SetActive(true);
                if (IsInHome)
                {  
                    NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_HOME_PLAYER_REFRESH);
                    NeedShowWeaponObjIndex = CurNeedExchangeWeaponObjIndex;
                    RefreshNeedShowWeapon();
                    RefreshMissionInfo();
                    RefreshHomeBtnNewCallBack?.Invoke();
                }
                else
                {
                    CloseWindow();
                }
        


            }, GetRewardWay.Normal);
            // Hides the page while the reward popup plays. The popup callback turns it back on.
            gameObject.SetActive(false);
        }
    }



    #endregion

    /// <summary>
    /// Joins every digit character in the child's name into one number, e.g. "W1_02" gives "102",
    /// which becomes 102. A name with no digits leaves nothing to parse, and int.Parse throws.
    /// </summary>
    int GetWeaponId(int Index)
    {
        string IdWeapon = string.Empty;//名字中的编号
        string weaponName = WeaponParent.GetChild(Index).gameObject.name;

        for (int i = 0; i < weaponName.Length; i++)
        {
            var c = weaponName[i];
            //只能逐个判断字符是否是数字  
            if (Char.IsNumber(c))
            {
                IdWeapon += c.ToString();
            }
        }
        return int.Parse(IdWeapon);

    }

    /// <summary>
    /// Unlike GetWeaponId, it parses everything after the first character of the name. The match
    /// gives a 1-based two-digit position, e.g. index 2 becomes "03". The default is "01". The loop
    /// does not break, so the last match wins.
    /// </summary>
    string GetWeaponOrder(ZuoLuoData weapon)
    {
        string order = "01";
        for (int i = 0; i < WeaponParent.childCount; i++)
        {
            if (weapon.UniqueIdInt == int.Parse(WeaponParent.GetChild(i).name.Substring(1)))
            {
                order = (i + 1).ToString("D2");
            }
        }
        return order;
    }

    #region Guide
    /// <summary>
    /// Resumes from the stored DailyCoffee step, but never earlier than step 1.
    /// </summary>
    void StartGuide()
    {
        isInGuide = true;
        var setIndex = ElmeTiaNeiHan.GetXiaoBaiSte(ElmeTiaXiaoBaiModule.DailyCoffee);

        if (setIndex < 1)
        {
            setIndex = 1;
        }

        GuideStepInvoker.StartGuide(ElmeTiaXiaoBaiModule.DailyCoffee, setIndex, null, () => GuideOnFinishCallBack(setIndex));
    }
    void ShowGuide2()
    {
        //指引下一个武器
        var setIndex = 3;
        // Step 3 is launched only from NextWeapon while isInGuide is true.
        GuideStepInvoker.StartGuide(ElmeTiaXiaoBaiModule.DailyCoffee, setIndex, null, () => GuideOnFinishCallBack(setIndex));
    }


    /// <summary>
    /// Finishing step 1 reveals the next-weapon pointer. Finishing step 3 ends guide mode, so later
    /// NextWeapon calls no longer launch step 3.
    /// </summary>
    void GuideOnFinishCallBack(int setIndex)
    {
        if (setIndex == 1)
        {
            NextWeaponGuidePoint.SetActive(true);
        }
        if (setIndex == 3)
        {
            isInGuide = false;
        }
    }

    /// <summary>
    /// Defaults to true until ShowDailyMissionPage overwrites it. It decides whether an exchange
    /// reopens the page or closes it.
    /// </summary>
    bool IsInHome = true; //是否在家
    bool isInGuide;

    #endregion
}
