// 充值奖励的种类（统计里记名字）
public enum RechargeEventType
{
    /// <summary>
    /// Renaming this member changes what the statistics record.
    /// </summary>
    FirstRecharge,
}
