// 新手捏脸流程的场景，按 int 上报统计（FlurryStatisticsGame.GuideLieLian）
public enum GuideSceneType
{
    ShowRole,
}
