/*
 * Fills a panel with the level, current value and next value of one attribute, plus an accumulated
 * coin total. All of them are read from the data manager, which the service factory supplies on
 * each access.
 */
using UnityEngine;
using BrireRel;

[RequireComponent(typeof(JXDGBaoZouMianBanView))]
public class JXDGBaoZouMianBanViewModel : ViewModeBase<JXDGBaoZouMianBanView>
{
    protected JXDGDataLoginManager curJXDGDataLoginManager
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetJXDGDataLoginManager();
        }
    }

    public override void AutoRefreshData()
    {
        base.AutoRefreshData();
        JXDGShuXingConfigLevelData baozouShuXingData = curJXDGDataLoginManager.GetCurShuXingLevelDataByType(FaLaoHuHang.JiaFaLao(ShuXingType.BaoZouDiaoLuo.ToString()));
        int nowLevelValue = FaLaoHuHang.JieFaLaoZheng(baozouShuXingData.NowLevelValue);
        // With no next level, the next value falls back to the current one, so the panel shows the
        // same number twice.
        int nextLevelValue = nowLevelValue;
        if (baozouShuXingData.NextLevelData!=null)
        {
            nextLevelValue = FaLaoHuHang.JieFaLaoZheng(baozouShuXingData.NextLevelData.NowLevelValue);
        }
        mUIView.SetBossInfo(FaLaoHuHang.JieFaLaoZheng(baozouShuXingData.Level),nowLevelValue,nextLevelValue);
        // A full refresh always ends by refreshing the coin count; RefreshCurGetCoin can also be
        // called alone to update only that label.
        RefreshCurGetCoin();
    }

    /// <summary>
    /// 刷新当前的收益
    /// </summary>
    public void RefreshCurGetCoin()
    {
        int CountCoin = FaLaoHuHang.JieFaLaoZheng(curJXDGDataLoginManager.GetBaoZouLeiJiCoin());
        mUIView.SetCurGetCoinCount(CountCoin);
    }


}
