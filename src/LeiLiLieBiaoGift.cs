/*
 * Displays one reward: it toggles a claimed marker, passes the reward to a goods item and switches
 * between normal and special backgrounds.
 */
using UnityEngine;
using BrireRel;

public class LeiLiLieBiaoGift : MonoBehaviour
{
    [SerializeField]
    private GameObject gobjGot;
    [SerializeField]
    private GameObject gobjNormalBg;
    [SerializeField]
    private GameObject gobjBigBg;
    [SerializeField]
    private GoodsInfoItemManager goodsItem;
    
    /// <summary>
    /// 设置该奖励是否已经领取过
    /// </summary>
    public void ShowGot(bool show)
    {
        gobjGot.SetActiveEx(show);
    }


    /// <summary>
    /// 设置奖励数据和图片
    /// </summary>
    public void SetRewardInfo(JinxReward reward)
    {
        goodsItem.SetRewardInfo(reward);
    }

    /// <summary>
    /// 设置普通奖励还是特殊奖励
    /// </summary>
    /// <param name="isBig">是否为特殊奖励</param>
    public void SetIsBigReward(bool isBig)
    {
        // Exactly one of the two backgrounds is active after this call.
        gobjNormalBg.SetActiveEx(!isBig);
        gobjBigBg.SetActiveEx(isBig);
    }
}
