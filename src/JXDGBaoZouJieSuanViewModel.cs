/*
 * Shows the BaoZou settlement panel: refresh reads the accumulated coin and the BaoZouDiaoLuo
 * attribute level value from the login data manager and sends both counts to the view, while
 * closing clears the coin, then runs the stored callback.
 */
using UnityEngine;
using BrireRel;

[RequireComponent(typeof(JXDGBaoZouJieSuanView))]
public class JXDGBaoZouJieSuanViewModel : ViewModeBase<JXDGBaoZouJieSuanView>
{
    private System.Action _closeWindowCB;

    protected JXDGDataLoginManager curJXDGDataLoginManager
    {
        get
        {
            // Looked up from the shared factory on every access, not cached.
            return JinxServiceFactory.SharedJinxServiceFactory().GetJXDGDataLoginManager();
        }
    }

    public override void AutoRefreshData()
    {
        base.AutoRefreshData();
        JXDGShuXingConfigLevelData baozouShuXingData = curJXDGDataLoginManager.GetCurShuXingLevelDataByType(FaLaoHuHang.JiaFaLao(ShuXingType.BaoZouDiaoLuo.ToString()));
        int CountCoin = FaLaoHuHang.JieFaLaoZheng(curJXDGDataLoginManager.GetBaoZouLeiJiCoin());
        int baozouNowLevelValue = FaLaoHuHang.JieFaLaoZheng(baozouShuXingData.NowLevelValue);
        // Integer division truncates: 310 coins at a level value of 50 gives 6.
        SetJieSuanInfo(CountCoin,CountCoin / baozouNowLevelValue);
    }

    public void IniteCloseWindowsCB(System.Action closeWindowCB)
    {
        _closeWindowCB = closeWindowCB;
    }

    public void ClickCloseJiesuanWindows()
    {
        curJXDGDataLoginManager.ClearBaoZouLeiJiCoin();
        // Skipped when IniteCloseWindowsCB was never called.
        _closeWindowCB?.Invoke();
    }

    /// <summary>
    /// 设置结算界面UI信息
    /// </summary>
    /// <param name="rewardCount"></param>
    /// <param name="attackCount"></param>
    public void SetJieSuanInfo(int rewardCount, int attackCount)
    {
        mUIView.SetGetRewardCount(rewardCount);
        mUIView.SetAttackCount(attackCount);
    }
}
