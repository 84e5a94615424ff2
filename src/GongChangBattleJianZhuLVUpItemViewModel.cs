/*
 * Drives one upgrade row for the battle-type building. It fills the current-level and next-level
 * values and manages a daily free YuanShi claim. It overrides OnInite, AutoRefreshData and the two
 * Refresh hooks of its base view model. Level data comes from
 * CurGongChangData.GetCaiLiaoShanXianJinZhu, keyed by level, and every stored number passes
 * through FaLaoHuHang.JieFaLaoZheng before use. The claim buttons are rechecked on refresh, when
 * their countdown expires, and after a reward popup closes.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(GongChangBattleJianZhuLVUpItemView))]
public class GongChangBattleJianZhuLVUpItemViewModel : GongChangJianZhuLVUpItemViewModelBase<GongChangBattleJianZhuLVUpItemView, BattleJianZhuData>
{
    protected override BattleJianZhuData CurJianZhuBaseData
    {
        get => CurGongChangData.GetCaiLiaoShanXianJinZhu(GetJianZhuJiMiLever);
    }

    protected override void OnInite()
    {
        base.OnInite();
        // From here on, setting Value on any of the three counts updates the matching label in the
        // view.
        CurFreeYuanShiCount.AddEvent(mUIView.SetJianZhuCurFreeYuanShiCount);
        CurLevelFreeYuanShiCount.AddEvent(mUIView.SetJianZhuCurLevelFreeYuanShiCount);
        NextLevelFreeYuanShiCount.AddEvent(mUIView.SetJianZhuNextLevelFreeYuanShiCount);

    }

    public override void AutoRefreshData()
    {
        base.AutoRefreshData();

        CheckFreeYuanShiBtnState();
    }
    private BindableProperty<int> CurFreeYuanShiCount = new BindableProperty<int>();
    private BindableProperty<int> CurLevelFreeYuanShiCount = new BindableProperty<int>();
    private BindableProperty<int> NextLevelFreeYuanShiCount = new BindableProperty<int>();

    private Action mOnGetFreeYuanShiSuccess;

    public void SetOnGetFreeYuanShiSuccess(Action  callBack)
    {
        // Holds one listener only, so a later call replaces the earlier callback instead of adding
        // to it.
        mOnGetFreeYuanShiSuccess= callBack;
    }

    protected override void RefreshItemCurLevelInfo()
    {
        JianCurBuffAddCount.Value = IntTool.ToStringEX(FaLaoHuHang.JieFaLaoZheng(CurJianZhuBaseData.ShengJiDaDaoValue));
        // The current level's free amount goes to both CurFreeYuanShiCount and
        // CurLevelFreeYuanShiCount, which feed two separate labels.
        var FreeYuanShiCount = FaLaoHuHang.JieFaLaoZheng(CurJianZhuBaseData.ShengJiDaDaoFreeGetValue);
        CurFreeYuanShiCount.Value = FreeYuanShiCount;
        CurLevelFreeYuanShiCount.Value = FreeYuanShiCount;
    }


    protected override void RefreshItemNextLevelInfo()
    {
        // The next-level key is built by unwrapping the current level, adding one and wrapping it
        // again, so level 3 looks up the data for level 4.
        var KeyNameNextLevel = FaLaoHuHang.JiaFaLao(FaLaoHuHang.JieFaLaoZheng(GetJianZhuJiMiLever) + 1);
        var NextLevelData = CurGongChangData.GetCaiLiaoShanXianJinZhu(KeyNameNextLevel);
        JianNextLevelBuffAddCount.Value = IntTool.ToStringEX(FaLaoHuHang.JieFaLaoZheng(NextLevelData.ShengJiDaDaoValue));
        NextLevelFreeYuanShiCount.Value = FaLaoHuHang.JieFaLaoZheng(NextLevelData.ShengJiDaDaoFreeGetValue);

    }


    /// <summary>
    /// 检测免费元石可领取状态
    /// </summary>
    private void CheckFreeYuanShiBtnState()
    {
        //过完场了
        if (CurGongChangData.IsEndBattle())
        {
            // After the battle ends only the done button shows, and no countdown is started, so
            // the self-rescheduling recheck stops here.
            mUIView.ShowCanGetBtn(false);
            mUIView.ShowDaoJiShiBtn(false);
            mUIView.ShowDoneBtn(true);
            return;
        }
        
        
        // The reward is claimable only when the unwrapped today-state equals 7589; any other value
        // shows the countdown instead.
        var CanGetYuanShi = FaLaoHuHang.JieFaLaoZheng(CurGongChangData.GetTodayIsGotFreeYuanShi()) == 7589;
        mUIView.ShowCanGetBtn(CanGetYuanShi);
        mUIView.ShowDaoJiShiBtn(!CanGetYuanShi);
        mUIView.ShowDoneBtn(false);
        // When nothing can be claimed, the view's countdown is given this method as its expiry
        // callback, so the buttons refresh by themselves once the next free date passes.
        if (!CanGetYuanShi)
        {
            //给一秒溢出，这样到时间失效延时一下不会出问题
            mUIView.SetFreeYuanShiDaoJiShi(CurGongChangData.GetFreeYuanShiNextDate().AddSeconds(1), CheckFreeYuanShiBtnState);
             
        }
       
    }

    /// <summary>
    /// 获取免费的建筑元石点击事件
    /// </summary>
     void ClickGetFreeYuanShi()
    {
        if (CurGongChangData.IsEndBattle())
        {
            return;
        }
        // This repeats the claim test from CheckFreeYuanShiBtnState, so a click on a button that
        // is out of date grants nothing.
        var CanGet = FaLaoHuHang.JieFaLaoZheng(CurGongChangData.GetTodayIsGotFreeYuanShi()) == 7589;
        if (CanGet)
        {
            // The claimed state is overwritten before the reward popup opens; the amount granted
            // is the current level's unwrapped ShengJiDaDaoFreeGetValue.
            CurGongChangData.SetTodayIsGotFreeYuanShi(FaLaoHuHang.JiaFaLao(RandomEx.ForLoopNext(0, 6666)), false);
            JinxReward RewardData = new JinxReward(){ rewardType = "GongChangYuanShi", rewardCount = FaLaoHuHang.JieFaLaoZheng(CurJianZhuBaseData.ShengJiDaDaoFreeGetValue) };
            chestPlayingUIManager.chestPlayingUIManagerInstance.ChestRwdShowNEW(RewardData, () =>
            {
                // This runs from the popup's callback: the optional success listener fires first,
                // then the button refresh switches the row to the countdown.
                mOnGetFreeYuanShiSuccess?.Invoke();
                CheckFreeYuanShiBtnState();
            }, GetRewardWay.Normal);
        }
    }

    public void ShowMeiRiShangXianSJGuide(bool show)
    {
        mUIView.ShowMeiRiShangXianSJGuide(show);
    }

    public void ShowMeiRiShangXianSJJSGuide(bool show)
    {
        mUIView.ShowMeiRiShangXianSJJSGuide(show);
    }
    public void ShowMeiRiShangXianSJJSCompleteGuide(bool show)
    {
        mUIView.ShowMeiRiShangXianSJJSCompleteGuide(show);
    }

}
