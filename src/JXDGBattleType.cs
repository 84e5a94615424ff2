/// <summary>
/// 普通关，boss关。
/// </summary>
public enum JXDGBattleType
{
    GuaJi = 0,  //普通关卡
    Boss,       //Boss出现时的boss伤害弹窗
    BaoZou       //节奏关，专门接歌
}
