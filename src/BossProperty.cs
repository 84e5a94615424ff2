// 节日 Boss 的属性，按 int 存档（HolidayBossDataService.SetBossProperty）。
// KeZhiGuanXiLian 用 (x - y + 3) % 3 换算克制：1 克制（火克木、水克火、木克水），2 被克制；Xuan 被其它三种克制。
public enum BossProperty
{
    Wood = 0,
    Fire = 1,
    Water = 2,
    Xuan = 3,
}
