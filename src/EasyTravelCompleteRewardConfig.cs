using System;
using System.Collections.Generic;


/// <summary>
/// 简易旅游相关补给品奖励列表
/// </summary>
[Serializable]
public class EasyTravelCompleteRewardConfig
{
    /// <summary>
    /// 道具FIG需要显示的名字 
    /// </summary>
    public string EquipmentName = "";
    /// <summary>
    /// 头部显示的ID
    /// </summary>
    public string HairID = "";
    /// <summary>
    /// 衣服的ID
    /// </summary>
    public string Equip_Top = "";
    /// <summary>
    /// 手臂ID
    /// </summary>
    public string Equip_Hands = "";
    /// <summary>
    /// 下半身衣服ID
    /// </summary>
    public string Equip_Bottons = "";
    /// <summary>
    /// 鞋子的
    /// </summary>
    public string Equip_Shose = "";
    /// <summary>
    /// 武器的ID
    /// </summary>
    public string WeaponId = "";
    /// <summary>
    /// 图片显示的ICONID
    /// </summary>
    public string IconId1 = "";
    /// <summary>
    /// 图片显示的icon的ID
    /// </summary>
    public string IconId2 = "";
    /// <summary>
    /// 对应的奖励
    /// </summary>
    public List<JinxReward> Rewards;
    /// <summary>
    /// 不同类型的描述
    /// </summary>
    public string Des = "";
}
