// UI 图集的种类（GameGate.GetUIAtlas 按它取 ObjectHolder 上的图集；配置表里按名字填写）
public enum AtlasTypes
{
    Holiday,
    LeaderBroadicon,
    LeaderBroadicon2,
    Other,
    Shop,
    Xiaolan,
    Jinx_UI_Player0824,
    BossJoker,
    PaiZhao,
    Makeupicon,
    Common,
}
