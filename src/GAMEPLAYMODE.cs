/// <summary>
/// 开始游戏的方式（GameStarter.StartGame 传入，GameStatisticsService 记录；名字用于统计和每日次数的存档键）
/// </summary>
public enum GAMEPLAYMODE
{
    NORMAL,
    NORMALE,
    ENDLESS,
    FEVER,
    POPUPEVENT,
    TRAVEL,
    EASYTTRAVEL,
    HELLTTRAVEL,
    DARK,
    LIGHT,
    GOLDCITY = LIGHT,   // the Gold City mode: the game starts it as LIGHT and reads it under both names
    JINXEVENT,
    JINBI_EVENT,
    RouGe,
    CHUNJIE,
    CHUNJIE_NORMAL = CHUNJIE,   // the event battles' mode: the game starts it as CHUNJIE_NORMAL (GameStarter) and reads it as CHUNJIE
    CHUNJIE_LAST,
}
