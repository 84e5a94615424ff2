// 每日任务的计数方式，由表里的类型编号换算（0 累计，1 取最大值）
public enum DailyTaskJiShuType
{
    Collect = 0,
    Max = 1,
}
