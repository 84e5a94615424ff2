/// <summary>
/// 战斗玩法（与 GAMEPLAYMODE 一起传给 GameStarter.StartGame）
/// </summary>
public enum GameBattleMode
{
    Normal,
    NewbieHuoDong,
    BuLang,
    GoodBadBuLang,
    WenHaoXiangZi,
    BaZi,
    WuSuoPu,
    DaBa,
    DaBaGame,
    JinWuTuan,
}
