/*
 * Base view model for one upgrade row of the building set in _curJianZhuType. GetButtonState reads
 * the data service: a pending upgrade end time means LevelUping or CompelteLvUp, and otherwise the
 * state is Max or CanLevelUp. mCurState caches that state, and Update polls the countdown only
 * while upgrading, recomputing the state once it ends. ClickLevelUp and ClickCompleteLvUp each
 * re-check the state, change the data, then call AutoRefreshData before firing callbacks, so
 * listeners see the refreshed row. Subclasses supply the level config and fill the two bindable
 * buff texts.
 */
using System;
using BrireRel;
using UnityEngine;

/// <summary>
/// 工场建筑升级条目的 ViewModel 基类：显示等级、升级花费、本级和下一级的加成。
/// 点升级按钮扣建造货币并开始升级倒计时；倒计时结束（或在加速窗口跳过）后点完成按钮，建筑才真正升一级
/// </summary>
public abstract class GongChangJianZhuLVUpItemViewModelBase<TView, TData> : ViewModeBase<TView>
    where TView : GongChangJianZhuLVUpItemView where TData : JianZhuBaseData
{
    /// <summary>这个条目是哪个建筑（预制体上配置）</summary>
    [SerializeField] private JianZhuType _curJianZhuType;

    protected GongChangHDDataService CurGongChangData
    {
        get { return JinxServiceFactory.SharedJinxServiceFactory().GetCurGongChangHuodong(); }
    }

    protected JianZhuType CurJianZhuType
    {
        get { return _curJianZhuType; }
    }

    /// <summary>建筑的当前等级（加密的）</summary>
    protected string GetJianZhuJiMiLever
    {
        get { return CurGongChangData.GetJianZhuLevel(_curJianZhuType); }
    }

    /// <summary>当前等级的配置</summary>
    protected abstract TData CurJianZhuBaseData { get; }

    /// <summary>
    /// Bound to the view in OnInite, so subclasses only assign values in RefreshItemCurLevelInfo
    /// and RefreshItemNextLevelInfo.
    /// </summary>
    protected BindableProperty<string> JianCurBuffAddCount = new BindableProperty<string>();
    protected BindableProperty<string> JianNextLevelBuffAddCount = new BindableProperty<string>();

    /// <summary>
    /// The last state set by RefreshButtonState. Update relies on it to decide whether to poll the
    /// countdown.
    /// </summary>
    private JianZhuButtState mCurState;

    private Action mNoHuoBiDo;
    private Action mClickLevelUpSuccessDo;
    private Action<JianZhuType> mOnClickSkipTimesDo;
    private Action mLevelUpSuccessDo;

    private Action mOnClickSJGuide;
    private Action mOnClickSJJSButtonGuide;
    private Action mOnCompleteSJJSGuide;
    private Action mOnClickCompleteSJJSGuide;

    /// <summary>
    /// Read from the current level's config on every access, so after a level change it gives the
    /// cost of the next upgrade.
    /// </summary>
    private int LevelUpCost
    {
        get { return FaLaoHuHang.JieFaLaoZheng(CurJianZhuBaseData.LevelUpCost); }
    }

    protected override void OnInite()
    {
        JianCurBuffAddCount.AddEvent(mUIView.SetJianZhuCurAddBuffCount);
        JianNextLevelBuffAddCount.AddEvent(mUIView.SetJianZhuNextLevelAddBuffCount);
    }

    public override void AutoRefreshData()
    {
        base.AutoRefreshData();
        mUIView.SetJianZhuLevel(FaLaoHuHang.JieFaLaoZheng(GetJianZhuJiMiLever));
        mUIView.SetJianZhuLevelUpNeedCost(LevelUpCost);
        RefreshItemCurLevelInfo();
        RefreshItemNextLevelInfo();
        RefreshButtonState();
        RefreshSJButtonRedPoint();
    }

    /// <summary>刷新本级加成 JianCurBuffAddCount</summary>
    protected abstract void RefreshItemCurLevelInfo();

    /// <summary>刷新下一级加成 JianNextLevelBuffAddCount</summary>
    protected abstract void RefreshItemNextLevelInfo();

    private void Update()
    {
        // RefreshDaoJiShi returns false once no time is left. The state is then recomputed, which
        // moves it out of LevelUping and stops further polling.
        if (mCurState == JianZhuButtState.LevelUping && !RefreshDaoJiShi())
        {
            RefreshButtonState();
            RefreshSJButtonRedPoint();
            if (mCurState == JianZhuButtState.CompelteLvUp)
            {
                mOnCompleteSJJSGuide?.Invoke();
            }
        }
    }

    private JianZhuButtState GetButtonState()
    {
        // A stored end time takes priority over the max-level check. Zero or negative time left
        // means the upgrade is ready to complete.
        if (CurGongChangData.GetJianZhuLevelUpLeftTime(_curJianZhuType, out string leftTicks))
        {
            return FaLaoHuHang.JieFaLaoChang(leftTicks) > 0 ? JianZhuButtState.LevelUping : JianZhuButtState.CompelteLvUp;
        }
        return CurGongChangData.isMaxLevel(_curJianZhuType) ? JianZhuButtState.Max : JianZhuButtState.CanLevelUp;
    }

    private void RefreshButtonState()
    {
        mCurState = GetButtonState();
        mUIView.SetButtonState(mCurState, _curJianZhuType);
        if (mCurState == JianZhuButtState.LevelUping)
        {
            RefreshDaoJiShi();
        }
    }

    /// <summary>刷新升级倒计时，返回是否还在升级中</summary>
    private bool RefreshDaoJiShi()
    {
        if (!CurGongChangData.GetJianZhuLevelUpLeftTime(_curJianZhuType, out string leftTicksMi))
        {
            return false;
        }
        long leftTicks = FaLaoHuHang.JieFaLaoChang(leftTicksMi);
        if (leftTicks <= 0)
        {
            return false;
        }
        long totalTicks = FaLaoHuHang.JieFaLaoChang(CurJianZhuBaseData.LevelUpTimes);
        mUIView.SetDaoJiShiLabel(leftTicks);
        // The slider shows the fraction of time still left, so it shrinks over the countdown. For
        // example, 150000 of 600000 ticks gives 0.25. A total of 0 shows 0.
        mUIView.SetJinDuSlider(totalTicks > 0 ? leftTicks * 1f / totalTicks : 0f);
        return true;
    }

    public bool GetHaveRedPoint()
    {
        JianZhuButtState state = GetButtonState();
        // && binds tighter than ||. A finished upgrade always shows the red point, while an
        // available upgrade shows it only when the currency covers LevelUpCost.
        return state == JianZhuButtState.CompelteLvUp || state == JianZhuButtState.CanLevelUp &&
               FaLaoHuHang.JieFaLaoZheng(CurGongChangData.GetGongChangBattleBi()) >= LevelUpCost;
    }

    public void RefreshSJButtonRedPoint()
    {
        mUIView.ShowSJRedPont(GetHaveRedPoint());
    }

    public void ShowGuideBtn(bool show)
    {
        mUIView.ShowGuideBtn(show);
    }

    /// <param name="noHuoBiDo">建造货币不够时</param>
    /// <param name="clickLevelUpSuccessDo">扣了货币开始升级后</param>
    /// <param name="onClickSkipTimesDo">升级中点加速时，打开这个建筑的加速窗口</param>
    public void SetClickLevelUpCallBack(Action noHuoBiDo, Action clickLevelUpSuccessDo, Action<JianZhuType> onClickSkipTimesDo)
    {
        mNoHuoBiDo = noHuoBiDo;
        mClickLevelUpSuccessDo = clickLevelUpSuccessDo;
        mOnClickSkipTimesDo = onClickSkipTimesDo;
    }

    /// <summary>建筑真正升了一级之后</summary>
    public void SetLevelUpSuccessDo(Action levelUpSuccessDo)
    {
        mLevelUpSuccessDo = levelUpSuccessDo;
    }

    public void SetOnClickSJGuide(Action callBack)
    {
        mOnClickSJGuide = callBack;
    }

    public void SetOnClickSJJSButtonGuide(Action callBack)
    {
        mOnClickSJJSButtonGuide = callBack;
    }

    public void SetOnCompleteSJJSGuide(Action callBack)
    {
        mOnCompleteSJJSGuide = callBack;
    }

    public void SetOnClickCompleteSJJSGuide(Action callBack)
    {
        mOnClickCompleteSJJSGuide = callBack;
    }

    /// <summary>
    /// 点击升级：扣建造货币，开始升级倒计时
    /// </summary>
    private void ClickLevelUp()
    {
        // Clicks are ignored unless an upgrade can start, so clicking during a countdown or at max
        // level does nothing.
        if (GetButtonState() != JianZhuButtState.CanLevelUp)
        {
            return;
        }
        int cost = LevelUpCost;
        if (FaLaoHuHang.JieFaLaoZheng(CurGongChangData.GetGongChangBattleBi()) < cost)
        {
            mNoHuoBiDo?.Invoke();
            return;
        }
        // The cost is taken by adding its negative, so a cost of 300 adds JiaFaLao(-300). The end
        // time is set next, so the refresh sees LevelUping and Update starts polling.
        CurGongChangData.AddGongChangBattleBi(FaLaoHuHang.JiaFaLao(-cost), GetType().Name, nameof(ClickLevelUp), false);
        CurGongChangData.SetJianZhuLevelUpTotleEndTimes(_curJianZhuType, true);
        AutoRefreshData();
        mClickLevelUpSuccessDo?.Invoke();
        mOnClickSJGuide?.Invoke();
    }

    /// <summary>
    /// 升级中点击加速：打开加速窗口
    /// </summary>
    private void ClickJiaSu()
    {
        mOnClickSJJSButtonGuide?.Invoke();
        mOnClickSkipTimesDo?.Invoke(_curJianZhuType);
    }

    /// <summary>
    /// 倒计时完了点击完成：建筑升一级
    /// </summary>
    private void ClickCompleteLvUp()
    {
        if (GetButtonState() != JianZhuButtState.CompelteLvUp)
        {
            return;
        }
        // The building type itself passes through JiaFaLao here. AutoRefreshData then reads the
        // new level, cost and state, so the level is raised before the row is redrawn.
        CurGongChangData.JianZhuShengJi(FaLaoHuHang.JiaFaLao(_curJianZhuType), true);
        AutoRefreshData();
        mUIView.ShowShengJiPartical(true);
        mOnClickCompleteSJJSGuide?.Invoke();
        mLevelUpSuccessDo?.Invoke();
    }
}
