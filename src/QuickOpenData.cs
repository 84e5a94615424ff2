using System.Collections.Generic;

/// <summary>
/// 用于抽奖的黑A和鱼干，不需要播放宝箱
/// </summary>
public class QuickOpenData
{
    public Queue<JinxBlindBosShopQuickItemData> RewardItemQueue = new Queue<JinxBlindBosShopQuickItemData>();
    
    /// <summary>
    /// 累计返还鱼干数量
    /// </summary>
    public int ReturnFishCount = 0;

    /// <summary>
    /// 累计返还黑A数量
    /// </summary>
    public int ReturnBlackACount = 0;
}
