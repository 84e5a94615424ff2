/*
 * Shows one reward in a popup, with separate calls for the goods display, the count label and the
 * got marker.
 */
using DG.Tweening;
using BrireRel;
using UnityEngine;

/// <summary>
/// 弹框道具奖励UI
/// </summary>
public class JinxMessageRewardItem : MonoBehaviour
{
    [SerializeField] private GoodsInfoItemManager goodsInfoItem;

    [SerializeField] private UILabel labCount;

    [SerializeField] private GameObject Got;

    

    public void SetRewardItem(JinxReward reward)
    {
        goodsInfoItem.SetRewardInfo(reward);
    }

    public void SetRewardCountLab(string count)
    {
        labCount.text = count;
    }

    public void SetGotZhuangtai(bool _bool)
    {
        // True shows the marker; false hides it.
        Got.gameObject.SetActive(_bool);
    }
}
