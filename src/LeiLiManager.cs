/*
 * Window that switches between a home page and a list page and drives a multi-step guide.
 * ShowWindow takes two callbacks from args and wires the home page to local handlers that open the
 * list, refresh it, mark rewards claimed or close the window. It then shows home with the list
 * hidden and starts the guide when the data manager asks for it. The guide step is a cached enum
 * seeded from a stored step, and GuideOnFinishCallBack advances it as each step finishes.
 * CloseWindow may change the home popup type and then destroys the window.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using BrireRel;
using UnityEngine;

public class LeiLiManager : WindowManagerBase
{
    [SerializeField]
    private LieLiHomeManager homePage;
    [SerializeField]
    private LeiLiLieBiaoManager lieBiaoPage;
    /// <summary>
    /// 补发勋章功能
    /// </summary>
    [SerializeField] private LeiLiHuiZhangBuFaUIView BuFaWindow;
    [SerializeField]
    private GameObject gobjShuoMingBtn;
    [SerializeField]
    private GameObject gobjShuoMingBtnList;

    //勋章说明按钮上的红点
    [SerializeField] private GameObject gobjHuiZhangShuoMingBtnRedPoint;

    private Action mOnGetWeekRewardSuccess;

    private ElmeTiaXiaoBaiModule module = LeiLiAllDataManager.XiaoBaiModule;

    /// <summary>
    /// 关闭窗口的时候需要更换首页的弹窗类型
    /// </summary>
    private bool closeWindowNeedChangeHomePopup = false;

    public override void ShowWindow(Action onCloseWindow, params object[] args)
    {
        base.ShowWindow(onCloseWindow, args);
        // args must hold at least two entries, an Action followed by an Action<YueKaState>; a
        // shorter array or other types throw here.
        mOnGetWeekRewardSuccess = (Action)args[0];
        Action<YueKaState> DianJiYueKa = (Action<YueKaState>)args[1];
        homePage.InitManager(OnGroupUpSuccess, ClickOpenLieBiaoPage, SetRewardIsGot, JumpToRenWuPage,
            OnGetWeekRewardSuccess, SetBackBtn2CloseWindow, DianJiYueKa);
        homePage.ShowHomePage(true);
        lieBiaoPage.InitLieBiao(ReturnToHomePage);
        lieBiaoPage.HideLieBiaoPage();
        // The result is kept so that CloseWindow sets the home popup type only when the guide was
        // started in this window.
        closeWindowNeedChangeHomePopup = CheckGuide();

        BuFaWindow.gameObject.SetActive(false);
        gobjHuiZhangShuoMingBtnRedPoint.SetActive(JinxServiceFactory.SharedJinxServiceFactory().GetGameDataLocal()
            .GetNeedShowLeiLiShuoMingBtnRedPoint());
        gobjShuoMingBtn.SetActive(true);
        gobjShuoMingBtnList.SetActive(false);
    }

    /// <summary>
    /// 点击进入列表页面
    /// </summary>
    /// <param name="index">如果这个是大于0的则滚动到对应层级位置,默认为-1</param>
    private void ClickOpenLieBiaoPage(int index)
    {
        lieBiaoPage.ShowLieBiaoPage(index);
        homePage.HideHomePage();
        homePage.SetIsInHuiZhangLieBiaoGuide(false);
        ClickOpenLieBiaoPageOnGuide();
    }

    private void OnGetWeekRewardSuccess()
    {
        mOnGetWeekRewardSuccess?.Invoke();
        OnGetWeekRewardSuccessOnGuide();
    }

    private void ReturnToHomePage()
    {
        lieBiaoPage.HideLieBiaoPage();
        homePage.ShowHomePage(false);
    }

    public override void CloseWindow()
    {
        if (closeWindowNeedChangeHomePopup)
        {
            // Set before base.CloseWindow so the value is in place when the base close logic runs;
            // the window is destroyed afterwards and cannot be shown again.
            JinXHomeUiController.curPopupType = HomePopupType.HuiZhangGuideToHome;
        }
        base.CloseWindow();
        Destroy(gameObject);
    }

    /// <summary>
    /// 当组队成功时需要手动刷新列表，由于自动刷新的时候会丢失面板
    /// </summary>
    private void OnGroupUpSuccess()
    {
        lieBiaoPage.GroupUpSuccessRefreshList();
    }

    /// <summary>
    /// 当点击领取的时候需要设置领取过了，数据上先设置领取
    /// </summary>
    private void SetRewardIsGot(int leiLiNumber, int rewardIndex)
    {
        lieBiaoPage.SetRewardIsGot(leiLiNumber, rewardIndex);
    }

    /// <summary>
    /// 任务弹窗需求的跳转
    /// </summary>
    private void JumpToRenWuPage(JumpWay jump, Hashtable hashTable = null)
    {
        jump.TryJump(this, (callback) =>
        {
            // The notification is posted and the window is closed and destroyed before the jump's
            // own callback runs.
            NotificationCenter.DefaultCenter.PostNotification(this,
                JinXNotificationConstant.JINX_HOME_NOT_POP_ANY_WINDOW);
            CloseWindow();
            callback?.Invoke();
        }, hashTable);
    }

    #region 补发功能

    void OnClickBuFaBtn(List<JinxReward> rewards)
    {
        // This window stays hidden while the reward page shows and is shown again by
        // OnFinishBuFaJiangLi, which also hides BuFaWindow.
        gameObject.SetActive(false);
        chestPlayingUIManager.chestPlayingUIManagerInstance.GetRewardListShowRewardPage(rewards,OnFinishBuFaJiangLi);
    }

    void OnFinishBuFaJiangLi()
    {
        gameObject.SetActive(true);
        BuFaWindow.gameObject.SetActive(false);
    }

    #endregion

    #region 勋章说明

    void OpenShuoMingBtnList()
    {
        // The stored red-point flag is cleared the first time the list opens, and the button is
        // swapped for the list.
        if (JinxServiceFactory.SharedJinxServiceFactory().GetGameDataLocal()
            .GetNeedShowLeiLiShuoMingBtnRedPoint())
        {
            JinxServiceFactory.SharedJinxServiceFactory().GetGameDataLocal()
                .SetNeedShowLeiLiShuoMingBtnRedPoint(false);
        }
        gobjShuoMingBtn.SetActive(false);
        gobjShuoMingBtnList.SetActive(true);
    }

    void OnClickJokerTuJian()
    {
        OpenByTapMoment("taprl0240195001","XCTJRUL");
    }

    void OnClickWanFaJieShao()
    {
        OpenByTapMoment("taprl0240195002","ZCWFURL");
    }

    void OpenByTapMoment(string momentId, string urlKey)
    {
        OpenByURL(urlKey);
    }

    void OpenByURL(string urlKey)
    {
        // JuhuaShow is paired with JuhuaHide on success and in ReadConfigFailedCallBack. If
        // Application.OpenURL throws, the exception is logged and routed to the same failure
        // handler.
        JinxCommonPopup.JuhuaShow();
        MainSvService.Instance.GetSvConfigContent(urlKey, (val) =>
        {
            JinxCommonPopup.JuhuaHide();
            try
            {
                Application.OpenURL(val);
            }
            catch (Exception e)
            {
                Debug.LogError("error==="+e.Message);
                ReadConfigFailedCallBack();
            }
        },ReadConfigFailedCallBack);
    }
    
    internal static void ReadConfigFailedCallBack()
    {
        JinxCommonPopup.JuhuaHide();
        JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupByLocalKey("ReadLinkFail_TryAgain");
    }

    #endregion

    #region 勋章引导

    void ClickOpenLieBiaoPageOnGuide()
    {
        // Advances only while the guide waits on the list click; opening the list at any other
        // time leaves the step unchanged.
        if (CurGuideSet == GuideStepType.ClickLieBiaoGuide)
        {
            CurGuideSet = GuideStepType.LieBiaoGuide;
            ShowGuideWindow();
        }
    }

    void OnGetWeekRewardSuccessOnGuide()
    {
        if (CurGuideSet == GuideStepType.ClickWeekRewardGuide)
        {
            CurGuideSet = GuideStepType.WeekRewardGuide;
            ShowGuideWindow();
        }
    }

    /// <summary>
    /// Member order matters because CurGuideSet casts a stored integer step straight to this enum;
    /// reordering or inserting members changes which step a saved value resumes at.
    /// </summary>
    enum GuideStepType
    {
        None,
        StartGuide,
        ClickWeekRewardGuide,
        WeekRewardGuide,
        ClickLieBiaoGuide,
        LieBiaoGuide,
        EndGuide,
    }

    private GuideStepType mCurGuideSet = GuideStepType.None;

    private GuideStepType CurGuideSet
    {
        get
        {
            // Read once, lazily. A stored step below 1 becomes 1 (StartGuide), so 0 starts the
            // guide from the beginning and 4 resumes at ClickLieBiaoGuide. Enum.ToObject does not
            // validate its input, so a value above 6 gives an unnamed member that falls into the
            // default case below.
            if (mCurGuideSet == GuideStepType.None)
            {
                int step = ElmeTiaNeiHan.GetXiaoBaiSte(module);
                if (step < 1)
                {
                    step = 1;
                }

                mCurGuideSet = (GuideStepType)Enum.ToObject(typeof(GuideStepType), step);
            }

            return mCurGuideSet;
        }
        set { mCurGuideSet = value; }
    }


    /// <summary>
    /// 检测引导，并在需要的时候开启引导，将会在ShowWindow中调用
    /// </summary>
    private bool CheckGuide()
    {
        if (JinxServiceFactory.SharedJinxServiceFactory().GetLeiLiDataManager().NeedShowGuide())
        {
            QiXunADManager.SetIsInGuide(true);
            ShowGuideWindow();
            return true;
        }

        return false;
    }

    private void ShowGuideWindow()
    {
        GuideStepInvoker.StartGuide(module, CurGuideSet.ToString(), null,
            GuideOnFinishCallBack);
    }

    /// <summary>
    /// 引导结束后的回调
    /// </summary>
    private void GuideOnFinishCallBack()
    {
        // StartGuide, WeekRewardGuide and LieBiaoGuide advance to the next step and show it.
        // ClickLieBiaoGuide hands control to the home page until the list is opened, and EndGuide
        // finishes with no further step.
        switch (CurGuideSet)
        {
            case GuideStepType.None:
                break;
            case GuideStepType.StartGuide:
                CurGuideSet = GuideStepType.ClickWeekRewardGuide;
                ShowGuideWindow();
                break;
            case GuideStepType.ClickWeekRewardGuide:
                string keLingZhouJiangRiQi = JinxServiceFactory.SharedJinxServiceFactory().GetLeiLiDataManager()
                    .GetKeLingZhouJiangRiQi();
                DateTime startTime =
                    new DateTime(FaLaoHuHang.JieFaLaoChang(
                        JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime()));
                DateTime awardTime = new DateTime(FaLaoHuHang.JieFaLaoChang(keLingZhouJiangRiQi));
                // Seconds from the current server time to the weekly award time; both values from
                // FaLaoHuHang.JieFaLaoChang are used as tick counts. Under one second (award due
                // now or already past), the home page enters week-reward guide mode and waits for
                // the claim. Otherwise, for example at 3600 seconds ahead, the guide moves
                // straight to WeekRewardGuide.
                double elapsedSeconds = awardTime.Subtract(startTime).Ticks / (double)TimeSpan.TicksPerSecond;
                if (elapsedSeconds < 1)
                {
                    homePage.SetIsInWeekRewardGuide(true);
                }
                else
                {
                    OnGetWeekRewardSuccessOnGuide();
                }

                break;
            case GuideStepType.WeekRewardGuide:
                CurGuideSet = GuideStepType.ClickLieBiaoGuide;
                ShowGuideWindow();
                break;
            case GuideStepType.ClickLieBiaoGuide:
                homePage.SetIsInHuiZhangLieBiaoGuide(true);
                break;
            case GuideStepType.LieBiaoGuide:
                CurGuideSet = GuideStepType.EndGuide;
                ShowGuideWindow();
                break;
            case GuideStepType.EndGuide:
            default:
                break;
        }
    }

    #endregion
}
