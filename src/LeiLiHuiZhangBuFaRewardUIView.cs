/*
 * Shows one reward by passing it to the inspector-assigned GoodsInfoItemManager.
 */
using UnityEngine;

public class LeiLiHuiZhangBuFaRewardUIView : MonoBehaviour
{
    [SerializeField]
    private GoodsInfoItemManager jiangLiUi;

    public void SetRewardInfo(JinxReward reward)
    {
        jiangLiUi.SetRewardInfo(reward);
    }
}
