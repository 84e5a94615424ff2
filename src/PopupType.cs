// 道具详情弹窗的种类（GoodsInfoManager.SetRewardInfo 按它选择详情界面）
public enum PopupType
{
    /// <summary>
    /// Values run from 0 in declared order, so inserting a member renumbers every member after it.
    /// </summary>
    NPCZuoLuo,
    NPCShanZhi,
    NPCTouPic,
    NPCImg,
    NPCEmoji,
    NPCNameCard,
}
