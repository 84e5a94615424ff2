using UnityEngine;

/// <summary>
/// 展示每一个抽奖内容的数据
/// </summary>
public class JinxBlindBosShopQuickItemData
{
    //包含宝箱ID和数量
    public JinxReward reward;

    /// <summary>
    /// 需要显示宝箱UI
    /// </summary>
    public bool  NeedShowChestUI = false;
    
    /// <summary>
    /// 需要显示new标签
    /// </summary>
    public bool NeedShowNew = false;
}
