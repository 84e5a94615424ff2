/*
 * Drives the roll button view. InitLuckyNumberButton stores the start and stop callbacks and sets
 * IsOnRoll to false, and each change to IsOnRoll is routed through SetBtnStatus to lay out the
 * buttons. ClickRoll asks the data manager for one draw and shows a popup on a negative result.
 * Otherwise it sets IsOnRoll, starts a slider tween over rollTime seconds and invokes the start
 * callback. When the tween completes, ClickStopRoll kills it, clears IsOnRoll and invokes the stop
 * callback.
 */
using DG.Tweening;
using BrireRel;
using System;

public class LuckyNumberButtonContorlModel : ViewModeBase<LuckyNumberButtonContorl>
{
    private System.Action<float, int> mOnStartRoll;
    private System.Action mOnStopRoll;

    private LuckyNumberHDDataManager dataManager => JinxServiceFactory.SharedJinxServiceFactory().GetLuckyNumberHDDataManager();
    private float rollTime = 2f;

    private BindableProperty<float> mRollSliderValue = new BindableProperty<float>(true, 0);
    private Tweener mRollTweener;
    public BindableProperty<bool> IsOnRoll = new BindableProperty<bool>(true, false);


    protected override void OnInite()
    {
        base.OnInite();
        // The binding made here sends each tweened value of mRollSliderValue straight to the
        // view's slider.
        mRollSliderValue.AddEvent(mUIView.SetSliChouJiangStopDaoJiShi);
        IsOnRoll.AddEvent(SetBtnStatus);
    }

    private void OnDestroy()
    {
        KillTweener();
    }

    public void InitLuckyNumberButton(Action<float, int> onStartRoll, System.Action onStopRoll)
    {
        mOnStartRoll = onStartRoll;
        mOnStopRoll = onStopRoll;

        IsOnRoll.Value = false;
    }

    /// <summary>
    /// 设置抽取按钮显示效果
    /// </summary>
    void SetBtnStatus(bool isOnRoll)
    {
        if (isOnRoll)
        {
            mUIView.ShowGobjChouJiangStopBtn(true);
            mUIView.ShowGobjChouJiangDaoJiShi(false);
            mUIView.ShowGobjChouJiangBtn(false);
        }
        else
        {
            mUIView.ShowGobjChouJiangStopBtn(false);
            RefreshChouQuBtn();
        }
    }

    void RefreshChouQuBtn()
    {
        // The remaining count arrives as a string and is converted first. A count above zero shows
        // the roll button with that count; zero or less shows the countdown object instead.
        int jinRiChouQuShengYuTimes = FaLaoHuHang.JieFaLaoZheng(dataManager.GetJinRiChouQuShengYuTimes());
        if (jinRiChouQuShengYuTimes > 0)
        {
            mUIView.ShowGobjChouJiangDaoJiShi(false);
            mUIView.ShowGobjChouJiangBtn(true);
            mUIView.SetLabChouJiangTimes(jinRiChouQuShengYuTimes);
        }
        else
        {
            mUIView.ShowGobjChouJiangDaoJiShi(true);
            mUIView.ShowGobjChouJiangBtn(false);
        }
    }

    public void OnFinishNextDateDaoJiShi()
    {
        // Skipped while rolling, so the stop-button layout is not overwritten; clearing IsOnRoll
        // later refreshes the buttons anyway.
        if (!IsOnRoll.Value)
        {
            RefreshChouQuBtn();
        }
    }


    void ClickRoll()
    {
        int rollPos = dataManager.ChouQuYiCi();
        // -999 is checked first because any other negative result, such as -1, means only today's
        // draws are used up.
        if (rollPos == -999)
        {
           //全部抽取完了
           JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupByLocalKey("LuckyNumberTips_AllDone");
          return ;
        }
        if(rollPos < 0)
        {
            //今天次数抽取完了
            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupByLocalKey("LuckyNumberTips_TodayFinish");
            return;
        }
        IsOnRoll.Value = true;
        // TweenValue gets 1, 0 and rollTime (2 seconds by default), and its OnComplete calls
        // ClickStopRoll, so the roll ends without a second click.
        mRollTweener = mRollSliderValue.TweenValue(1f, 0, rollTime).OnComplete(ClickStopRoll);
        mOnStartRoll?.Invoke(rollTime, rollPos);

    }

    void ClickStopRoll()
    {
        KillTweener();
        IsOnRoll.Value = false;
        mOnStopRoll?.Invoke();
    }

    void KillTweener()
    {
        // The kill only happens while the tweener is still active and playing; in any other state
        // this call does nothing.
        if (mRollTweener.IsActive() && mRollTweener.IsPlaying())
        {
            mRollTweener.Kill();
        }
    }

}
