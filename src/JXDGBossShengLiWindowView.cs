/*
 * Boss victory window. It shows the defeated boss level as Lv.n and the reward count, and toggles
 * a guide highlight object.
 */
using UnityEngine;
using BrireRel;
public class JXDGBossShengLiWindowView : BrireRel.ViewBase
{
    [SerializeField] private UILabel curBossLevel;
    [SerializeField] private UILabel curRewardCount;
    [SerializeField] private GameObject gobjGuideQuanQuan;

    #region 外部调用

    public void ShowGobjGuideQuanQuan(bool show)
    {
        gobjGuideQuanQuan.SetActiveEx(show);
    }
    /// <summary>
    /// 设置当前击杀Boss的等级
    /// </summary>
    /// <param name="BossLeve"></param>
    public void SetCurBossLevel(int BossLeve)
    {
        // Uses "Lv." in mixed case, unlike the "LV." format in the boss panel.
        curBossLevel.SetTextEx(string.Format("Lv.{0}",BossLeve));
    }

    /// <summary>
    /// 设置当前击杀Boss获得的奖励数量
    /// </summary>
    /// <param name="RewardCount"></param>
    public void SetCurKillBossGetReward(int RewardCount)
    {
        curRewardCount.SetTextEx(RewardCount);
    }

    #endregion
}
