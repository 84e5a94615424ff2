/// <summary>
/// 比赛活动列表进排行榜的约定：打开排行榜页的通知里带活动id的键，活动详情页的三步引导
/// （引导序号和 JinxEventGuideWindows 的文本、光圈序号一致，每步点按钮进入下一个序号）
/// </summary>
public static class JinxEventListRaceRankController
{
    /// <summary>
    /// Reuses the rank page controller's key, so both sides read and write the event id under the
    /// same name.
    /// </summary>
    public const string EVENT_RANK_PAGE_EVENT_ID_KEY = JinxEventRankPageController.EVENT_RANK_PAGE_EVENT_ID_KEY;

    /// <summary>进入活动：排行榜的引导</summary>
    public const int GuideEnterEventIndex = 10;

    /// <summary>添加条目的引导</summary>
    public const int GuideEnterEventProcessIndex = GuideEnterEventIndex + 1;

    /// <summary>活动进度奖励的引导，最后一步</summary>
    public const int GuideEnterEventRankIndex = GuideEnterEventProcessIndex + 1;
}
