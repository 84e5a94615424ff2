/*
 * Shows at most one exchange-reward label for a draw result. Both labels are hidden first, then
 * the reward's type picks which label gets the count and is shown.
 */
using BrireRel;
using UnityEngine;

public class HeiDongChangeGoodsInfoManager : MonoBehaviour
{
    [SerializeField] private UILabelModel_Int BlackAChange;

    [SerializeField] private UILabelModel_Int FishBiChange;

    public bool CheckChangeReward(HeiDongKaiJiangRewardData rewardData)
    {
        // Both labels are hidden up front, so a null ChangeReward or an unmatched rewardType
        // returns false with nothing visible.
        BlackAChange.HideView();
        FishBiChange.HideView();
        bool isShow = false;
        if (rewardData.ChangeReward != null)
        {
            UILabelModel_Int showObj = rewardData.ChangeReward.rewardType switch
            {
                "ShanZhiFenChen" => BlackAChange,
                "CJHeiDongDuiHuanBi" => FishBiChange,
                _ => null,
            };
            if (showObj != null)
            {
                isShow = true;
                showObj.SetValue(rewardData.ChangeReward.rewardCount);
                showObj.ShowView();
            }
        }

        return isShow;
    }
}
