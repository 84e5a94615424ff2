/*
 * Boss info panel. It shows the boss level as LV.n, shows the current and next level's tap income,
 * each after a localized caption, and shows a coin count.
 */
using BrireRel;
using UnityEngine;

public class JXDGBaoZouMianBanView : ViewBase
{
    [SerializeField] private UILabel _labBossLevel;
    [SerializeField] private UILabel _labCurDianJiCoin;
    [SerializeField] private UILabel _labNextDianJiCoin;
    [SerializeField] private UILabel _labGetCoinCount;


    #region 外部调用

    public void SetBossInfo(int curBossLevel,int curBossDianJiShouYi, int nextBossDianJiShouYi)
    {
        _labBossLevel.SetTextEx(string.Format("LV.{0}", curBossLevel));
        string JXDGGJ_CurLevel= JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("JXDGGJ_CurLevel");
        string JXDGGJ_NextLevel = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("JXDGGJ_NextLevel");
        // For an income of 15 the label reads the caption followed by ": +15". The next-level line
        // uses the same format.
        _labCurDianJiCoin.SetTextEx(string.Format("{0}: +{1}", JXDGGJ_CurLevel, curBossDianJiShouYi));
        _labNextDianJiCoin.SetTextEx(string.Format("{0}: +{1}", JXDGGJ_NextLevel, nextBossDianJiShouYi));
    }

    /// <summary>
    /// 设置当前获得的金币
    /// </summary>
    public void SetCurGetCoinCount(int curBossLevel)
    {
        // The parameter name says level, but whatever value is passed is shown as the coin count
        // label's text.
        _labGetCoinCount.SetTextEx(curBossLevel);
    }
    #endregion
}
