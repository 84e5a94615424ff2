// 主界面用到的新手引导编号（INewbieGuideService.IsGuideOccured 的参数）。
// 普通旅行按钮的编号照简单/困难旅行按钮的写法：10601 简单旅行已点、10611 普通旅行开始、10613 普通旅行预告闪光。
public static class NewbieGuideConst
{
    //NewbieGuideService.COMPELET_GAME_TOTAL_GUIDE：新手引导全部完成
    public const int GuideOccuryToEnd = 1;
    //NewbieGuideService.UNLOCK_LV_GIFT：升级礼包已打开
    public const int GuideOccuryToHaveLibao = 10101;
    //NewbieGuideService.UNLOCK_GAME_LEVELTASK_GUIDE：第一关的关卡任务引导（新手的第一天）已出现
    public const int GuideOccuryToHaveFirstDay = 7;

    /// <summary>
    /// The value matches the easy-travel-clicked number listed above, so the name does not describe
    /// what is checked.
    /// </summary>
    public const int UnlockNoraml = 10601;
    /// <summary>
    /// 10611 and 10613 are the normal travel series; the second marks only the preview flash.
    /// </summary>
    public const int GuideOccuryToNewTravelShenYaoUnlock = 10611;
    public const int GuideOccuryToNewTravelShenYaoShouCi = 10613;
}
