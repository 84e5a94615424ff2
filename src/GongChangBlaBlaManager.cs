/*
 * Runs a step-by-step tutorial by pairing dialogue windows with highlight effects on the screen
 * owned by the serialized GongChangManager. The current step lives in CurGuideSet and is read
 * lazily from the saved progress in the data service. Each step opens a window through
 * GuideStepInvoker. When that window finishes, GuideOnFinishCallBack either moves straight to the
 * next step or turns on a highlight and waits for one of the public OnClick/OnComplete handlers to
 * move on. The public StartGuide must be called first, since it stores the callbacks and sets the
 * static IsInGuide flag that gates every handler.
 */
using System;
using UnityEngine;

public class GongChangBlaBlaManager : MonoBehaviour
{
    private enum GuideStepType
    {
        None,
        StartGuide,//开始引导
        DianLiangKeJiGuide,//电量科技
        ChanNengKeJiGuide,//产能科技
        RongLiangKeJiGuide,//容量科技
        MeiRiShangXianGuide,//每日上线
        SongBattleBiGuide,//奖励战力币给玩家
        MeiRiShangXianSJGuide,//每日上限购买
        MeiRiShangXianSJJSGuide,//每日上限购买倒计时
        MeiRiShangXianSJJSCompleteGuide,//每日上限购买倒计时完成
        EndGuide,//引导完成
    }

    [SerializeField]
    private GongChangManager manager;

    /// <summary>
    /// A value of None means the step has not been loaded yet, and the getter then fills it from
    /// saved progress.
    /// </summary>
    private GuideStepType mCurGuideSet;
    private GuideStepType CurGuideSet
    {
        get
        {
            if (mCurGuideSet == GuideStepType.None)
            {
                // The saved number maps onto enum members by position, and anything below 1 is
                // raised to StartGuide. For example, 0 becomes 1 (StartGuide) and 3 becomes
                // ChanNengKeJiGuide.
                int xiaobai = ElmeTiaNeiHan.GetXiaoBaiSte(dataService.GetXiaoBaiModule());
                if (xiaobai < 1)
                {
                    xiaobai = 1;
                }
                mCurGuideSet = (GuideStepType)Enum.ToObject(typeof(GuideStepType), xiaobai);
            }
            return mCurGuideSet;
        }
        set
        {
            mCurGuideSet = value;
        }
    }

    /// <summary>
    /// Each access asks the factory again for the current data service rather than caching it.
    /// </summary>
    private GongChangHDDataService dataService
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetCurGongChangHuodong();
        }
    }
    /// <summary>
    /// This is static, so it is shared across instances and readable from other classes. Every
    /// click handler returns early while it is false.
    /// </summary>
    public static bool IsInGuide;//是否在引导中
    private Action<string, string> OnGetGuideSongReward;
    private Action OnEndGuide;

    /// <summary>
    /// The callbacks are stored before the first window opens. Null callbacks are allowed, because
    /// both invocations use ?. and are then simply skipped.
    /// </summary>
    public void StartGuide(Action<string, string> onGetGuideSongReward, Action onEndGuide)
    {
        OnGetGuideSongReward = onGetGuideSongReward;
        OnEndGuide = onEndGuide;
        StartGuide();
    }

    public void ShowGuideWindow()
    {
        // The step's enum name is passed as a string, so renaming an enum member changes the key
        // sent for that step. GuideOnFinishCallBack is registered as the finish callback.
        GuideStepInvoker.StartGuideByChangeEquip(dataService.GetXiaoBaiModule(), CurGuideSet.ToString(),
            dataService.GetJinxBlaBlaBlaModelInfo(), dataService.GetBlaBlaDuiHuaName(),
            null, GuideOnFinishCallBack, null);
    }

    private void GuideOnFinishCallBack()
    {
        // Some steps advance on their own by setting the next step and reopening the window.
        // StartGuide, MeiRiShangXianSJGuide, MeiRiShangXianSJJSGuide and
        // MeiRiShangXianSJJSCompleteGuide only turn on a highlight and wait for a click handler.
        switch (CurGuideSet)
        {
            case GuideStepType.StartGuide:
                ShowShengChanBtnGuide(true);
                break;
            case GuideStepType.DianLiangKeJiGuide:
                ShowDianLiangKeJiGuide(false);
                ShowChanNengKeJiGuide(true);
                CurGuideSet = GuideStepType.ChanNengKeJiGuide;
                ShowGuideWindow();
                break;
            case GuideStepType.ChanNengKeJiGuide:
                ShowChanNengKeJiGuide(false);
                ShowRongLiangKeJiGuide(true);
                CurGuideSet = GuideStepType.RongLiangKeJiGuide;
                ShowGuideWindow();
                break;
            case GuideStepType.RongLiangKeJiGuide:
                ShowRongLiangKeJiGuide(false);
                ShowMeiRiShangXianGuide(true);
                CurGuideSet = GuideStepType.MeiRiShangXianGuide;
                ShowGuideWindow();
                break;
            case GuideStepType.MeiRiShangXianGuide:
                ShowMeiRiShangXianGuide(false);
                CurGuideSet = GuideStepType.SongBattleBiGuide;
                ShowGuideWindow();
                break;
            case GuideStepType.SongBattleBiGuide:
                // The reward callback receives the results of FaLaoHuHang.JiaFaLao for 3000 and
                // 1000, in that order.
                OnGetGuideSongReward?.Invoke(FaLaoHuHang.JiaFaLao(3000), FaLaoHuHang.JiaFaLao(1000));
                CurGuideSet = GuideStepType.MeiRiShangXianSJGuide;
                ShowGuideWindow();
                break;
            case GuideStepType.MeiRiShangXianSJGuide:
                ShowMeiRiShangXianSJGuide(true);
                break;
            case GuideStepType.MeiRiShangXianSJJSGuide:
                ShowMeiRiShangXianSJJSGuide(true);
                break;
            // This step shows the final highlight and waits for OnClickCompleteSJ to move to
            // EndGuide.
            case GuideStepType.MeiRiShangXianSJJSCompleteGuide:
                ShowMeiRiShangXianSJJSGuide(false);
                ShowMeiRiShangXianTanChuangSJJSGuide(false);
                ShowMeiRiShangXianSJJSCompleteGuide(true);
                break;
            // The tutorial ends only when the EndGuide window finishes, not when that step is set.
            case GuideStepType.EndGuide:
                EndGuide();
                break;
        }
    }

    private void StartGuide()
    {
        // The flags are set before the window opens, so clicks made during the first window are
        // already accepted.
        IsInGuide = true;
        QiXunADManager.SetIsInGuide(true);
        ShowGuideWindow();
    }

    /// <summary>
    /// CurGuideSet is not reset here and stays at EndGuide.
    /// </summary>
    private void EndGuide()
    {
        IsInGuide = false;
        OnEndGuide?.Invoke();
        QiXunADManager.SetIsInGuide(false);
    }

    /// <summary>
    /// 点击了生产按钮
    /// </summary>
    public void OnClickShengChanBtn()
    {
        if (!IsInGuide)
        {
            return;
        }
        ShowShengChanBtnGuide(false);
        // The step is changed before ShowGuideWindow so that the window receives the new step's
        // name.
        CurGuideSet = GuideStepType.DianLiangKeJiGuide;
        ShowGuideWindow();
        ShowDianLiangKeJiGuide(true);
    }

    /// <summary>
    /// 点击了每日上线购买按钮
    /// </summary>
    public void OnClickMeiRiShangXianSJBtn()
    {
        if (!IsInGuide)
        {
            return;
        }
        ShowMeiRiShangXianSJGuide(false);
        CurGuideSet = GuideStepType.MeiRiShangXianSJJSGuide;
        ShowGuideWindow();
    }

    /// <summary>
    /// 点击了购买时间倒计时弹窗内的购买按钮
    /// </summary>
    public void OnClickMeiRiShangXianSJJSBtn()
    {
        // This handler does not change the step. The tutorial waits at MeiRiShangXianSJJSGuide
        // until OnCompleteSJDaoJiShi runs.
        if (!IsInGuide)
        {
            return;
        }
        ShowMeiRiShangXianSJJSGuide(false);
        ShowMeiRiShangXianTanChuangSJJSGuide(true);
    }

    /// <summary>
    /// 购买时间倒计时完成
    /// </summary>
    public void OnCompleteSJDaoJiShi()
    {
        if (!IsInGuide)
        {
            return;
        }
        ShowMeiRiShangXianSJJSGuide(false);
        ShowMeiRiShangXianTanChuangSJJSGuide(false);
        // Both countdown highlights are cleared before the completion window is shown.
        CurGuideSet = GuideStepType.MeiRiShangXianSJJSCompleteGuide;
        ShowGuideWindow();
    }


    /// <summary>
    /// 点击了购买时间倒计时完成
    /// </summary>
    public void OnClickCompleteSJ()
    {
        if (!IsInGuide)
        {
            return;
        }
        ShowMeiRiShangXianSJJSCompleteGuide(false);
        // The EndGuide window still opens, and its finish callback is what calls EndGuide.
        CurGuideSet = GuideStepType.EndGuide;
        ShowGuideWindow();
    }

    #region 发光动画

    /// <summary>
    /// Each helper in this region forwards directly to the inspector-assigned manager, which must
    /// be set before any step runs.
    /// </summary>
    private void ShowShengChanBtnGuide(bool show)
    {
        manager.ShowShengChanBtnGuide(show);
    }

    private void ShowDianLiangKeJiGuide(bool show)
    {
        manager.ShowDianLiangKeJiGuide(show);
    }
    private void ShowChanNengKeJiGuide(bool show)
    {
        manager.ShowChanNengKeJiGuide(show);
    }

    private void ShowRongLiangKeJiGuide(bool show)
    {
        manager.ShowRongLiangKeJiGuide(show);
    }

    private void ShowMeiRiShangXianGuide(bool show)
    {
        manager.ShowMeiRiShangXianGuide(show);
    }
    private void ShowMeiRiShangXianSJGuide(bool show)
    {
        manager.ShowMeiRiShangXianSJGuide(show);
    }
    private void ShowMeiRiShangXianSJJSGuide(bool show)
    {
        manager.ShowMeiRiShangXianSJJSGuide(show);
    }
    private void ShowMeiRiShangXianTanChuangSJJSGuide(bool show)
    {
        manager.ShowMeiRiShangXianTanChuangSJJSGuide(show);
    }
    private void ShowMeiRiShangXianSJJSCompleteGuide(bool show)
    {
        manager.ShowMeiRiShangXianSJJSCompleteGuide(show);
    }
    #endregion
}
