/*
 * Settlement view that shows the reward count and an attack-count line.
 */
using BrireRel;
using UnityEngine;

public class JXDGBaoZouJieSuanView : ViewBase
{
    [SerializeField] private UILabel _labRewardCount;
    [SerializeField] private UILabel _labAttackCount;

    #region 外部调用

    public void SetGetRewardCount(int GetCount)
    {
        _labRewardCount.SetTextEx(GetCount);
    }

    public void SetAttackCount(int AttackCount)
    {
        string CiShuStr = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("GongJiCiShu");
        // The localized GongJiCiShu text and the number are joined with no separator, so the
        // format string adds no space or colon.
        _labAttackCount.SetTextEx(string.Format("{0}{1}",CiShuStr,AttackCount));
    }
    #endregion
}
