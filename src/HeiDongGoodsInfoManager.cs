/*
 * Binds the generic goods-info manager to this reward config type and the seven per-kind
 * goods-info views it lists.
 */
using BrireRel;
using UnityEngine;

public class
    HeiDongGoodsInfoManager : GoodsInfoManager<HeiDongRewardConfigBase, HeiDongZuoLuoGoodsInfo, HeiDongShanZhiGoodsInfo,
        HeiDongTouXiangGoodsInfo, HeiDongMakeUpGoodsInfo, HeiDongZiTaiGoodsInfo, HeiDongLeaderboardCardGoodsInfo,
        HeiDongNormalGoodsInfo>
{
}
