/*
 * Drives one building row of the upgrade-skip window from the current factory event data.
 * AutoRefreshData decodes the stored level and shows it with the current and next level bonus
 * texts, then refreshes the countdown. After that, Update repeats the countdown refresh every
 * frame while isLevelUping is true. ClickSkip charges event coins equal to the skip cost, removes
 * the remaining upgrade time and then runs the owner's callbacks; any callback not supplied
 * through its Set method is skipped.
 */
using System;
using BrireRel;
using UnityEngine;

/// <summary>
/// 建筑升级加速窗口里的一个条目：显示升级剩余时间和跳过要花的加速币，点跳过直接把升级倒计时走完
/// </summary>
[RequireComponent(typeof(GongChangJianZhuSkipWindowItemView))]
public class GongChangJianZhuSkipWindowItemViewModel : ViewModeBase<GongChangJianZhuSkipWindowItemView>
{
    /// <summary>这个条目是哪个建筑（预制体上配置）</summary>
    [SerializeField] private JianZhuType _curJianZhuType;

    /// <summary>
    /// Runs when the decoded coin balance is below the skip cost; in that case nothing is charged
    /// and no other callback runs.
    /// </summary>
    private Action mHuoBiBuZhuDo;
    private Action mClickSkipBthRefreshTitle;
    private Action mCloseWindowsDo;
    private Action mOnClickSJJSGuide;

    /// <summary>
    /// Written only by RefreshDaoJiShi; Update checks it so rows whose building is not upgrading do
    /// no per-frame data reads.
    /// </summary>
    private bool isLevelUping;

    private GongChangHDDataService CurGongChangData
    {
        get { return JinxServiceFactory.SharedJinxServiceFactory().GetCurGongChangHuodong(); }
    }

    public JianZhuType GetCurJianZhuType()
    {
        return _curJianZhuType;
    }

    public void SetHuoBiBuZhuDo(Action huoBiBuZhuDo)
    {
        mHuoBiBuZhuDo = huoBiBuZhuDo;
    }

    public void SetClickSkipBthRefreshTitle(Action refreshTitle)
    {
        mClickSkipBthRefreshTitle = refreshTitle;
    }

    public void SetCloseWindowsDo(Action closeWindowsDo)
    {
        mCloseWindowsDo = closeWindowsDo;
    }

    public void SetOnClickSJJSGuide(Action callBack)
    {
        mOnClickSJJSGuide = callBack;
    }

    public void ShowGuideBtn(bool show)
    {
        mUIView.ShowGuideBtn(show);
    }

    public override void AutoRefreshData()
    {
        base.AutoRefreshData();
        string levelMi = CurGongChangData.GetJianZhuLevel(_curJianZhuType);
        int level = FaLaoHuHang.JieFaLaoZheng(levelMi);
        mUIView.SetJianZhuLevel(level);
        mUIView.SetJianZhuCurAddBuffCount(GetBuffText(CurGongChangData.GetJianZhuData(_curJianZhuType, levelMi)));
        // The next level's key is the encoded value of the decoded level plus one, e.g. a stored
        // level that decodes to 3 reads the data stored under the encoded 4.
        mUIView.SetJianZhuNextLevelAddBuffCount(GetBuffText(CurGongChangData.GetJianZhuData(_curJianZhuType, FaLaoHuHang.JiaFaLao(level + 1))));
        RefreshDaoJiShi();
    }

    private void Update()
    {
        if (isLevelUping)
        {
            RefreshDaoJiShi();
        }
    }

    /// <summary>加成的显示：电厂是 单块电量 x块数，其他建筑是加成值</summary>
    private static string GetBuffText(JianZhuBaseData data)
    {
        int value = FaLaoHuHang.JieFaLaoZheng(data.ShengJiDaDaoValue);
        if (data is DianChiJianZhuData dianChi)
        {
            int count = FaLaoHuHang.JieFaLaoZheng(dianChi.DianChiKuaiCount);
            // Battery buildings split the total over their blocks, e.g. value 1200 with 4 blocks
            // shows the per-block 300 followed by x4; integer division drops any remainder.
            return $"{IntTool.ToStringEX(value / count)} x{count}";
        }
        return IntTool.ToStringEX(value);
    }

    private void RefreshDaoJiShi()
    {
        // Upgrading means the data reports a timer and its decoded ticks are above zero. Otherwise
        // the skip button is switched off and the label, slider and cost keep their old values.
        isLevelUping = CurGongChangData.GetJianZhuLevelUpLeftTime(_curJianZhuType, out string leftTicksMi) &&
                       FaLaoHuHang.JieFaLaoChang(leftTicksMi) > 0;
        mUIView.SetSkipButtonState(isLevelUping);
        if (!isLevelUping)
        {
            return;
        }
        long leftTicks = FaLaoHuHang.JieFaLaoChang(leftTicksMi);
        long totalTicks = FaLaoHuHang.JieFaLaoChang(CurGongChangData.GetJianZhuCurLevelData(_curJianZhuType).LevelUpTimes);
        mUIView.SetDaoJiShiLabel(leftTicks);
        // Remaining over total, e.g. 30 of 120 ticks gives 0.25, so the bar shrinks as time runs
        // out; a non-positive total shows 0 instead of dividing.
        mUIView.SetJinDuSlider(totalTicks > 0 ? leftTicks * 1f / totalTicks : 0f);
        mUIView.SetJianZhuSkipLVUpNeedCost(FaLaoHuHang.JieFaLaoZheng(CurGongChangData.GetJianZhuSkipNeedHuoBiCount(_curJianZhuType)));
    }

    /// <summary>
    /// 点击跳过：扣加速币，把升级剩余的时间减掉
    /// </summary>
    private void ClickSkip()
    {
        // Repeats RefreshDaoJiShi's check so a click after the timer has run out does nothing and
        // charges nothing.
        if (!CurGongChangData.GetJianZhuLevelUpLeftTime(_curJianZhuType, out string leftTicksMi) ||
            FaLaoHuHang.JieFaLaoChang(leftTicksMi) <= 0)
        {
            return;
        }
        int cost = FaLaoHuHang.JieFaLaoZheng(CurGongChangData.GetJianZhuSkipNeedHuoBiCount(_curJianZhuType));
        if (FaLaoHuHang.JieFaLaoZheng(CurGongChangData.GetGongChangShiJianCoi()) < cost)
        {
            mHuoBiBuZhuDo?.Invoke();
            return;
        }
        // The charge is an encoded negative amount added to the balance.
        CurGongChangData.AddGongChangShiJianCoin(FaLaoHuHang.JiaFaLao(-cost), GetType().Name, nameof(ClickSkip), false);
        // Passing the still-encoded remaining ticks takes off exactly the time left at this
        // moment.
        CurGongChangData.ReduceJianZhuEndTime(_curJianZhuType, leftTicksMi, true);
        // Refreshing before the callbacks lets the row show the finished state; the window-closing
        // callback runs last.
        RefreshDaoJiShi();
        mOnClickSJJSGuide?.Invoke();
        mClickSkipBthRefreshTitle?.Invoke();
        mCloseWindowsDo?.Invoke();
    }
}
