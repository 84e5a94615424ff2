/*
 * Button that fetches the find-way config for its inspector-set goods ID and opens the common
 * popup's sale-item info window with it.
 */
using UnityEngine;
using BrireRel;

public class GoodsIntroButton : MonoBehaviour
{
    [Tooltip("道具ID")]
    [SerializeField]
    private string GoodsId;

    void ClickButton()
    {
        GoodsFindWayConfig findWayConfig = GoodsConfigService.ShareSingleTon.GetGoodsFindWayConfig(GoodsId);
        JinxCommonPopup.jinxCommonPopupInstance.ShowSaleItemInfoWindow(findWayConfig);
    }
}
