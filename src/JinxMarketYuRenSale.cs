/*
 * Fills the sale list: each child under GobjSaleList, in order, gets the matching entry of the
 * shop service's sale data. Children beyond the data count are hidden, and all of them are hidden
 * when the service returns null.
 */
using UnityEngine;
using BrireRel;

public class JinxMarketYuRenSale : MonoBehaviour
{
    [SerializeField] private GameObject GobjSaleList;
    [SerializeField] private JinxMarketYuRen _YuRenPageControl;
    
    private System.Action mGetRewardCallBack;

    public void SetJinxMarketYuRenSalePage(System.Action getRewardCallBack)
    {
        mGetRewardCallBack = getRewardCallBack;
        SetSaleList();
    }

    private void SetSaleList()
    {
        var YuRenSaleList = SingleTon<YuRenShopService>.ShareSingleTon.GetAllYuRenSaleData();
        
        if (YuRenSaleList != null)
        {
            // With 4 children and 3 entries, children 0 to 2 get entries 0 to 2 and child 3 is
            // hidden. Entries beyond the child count are not shown.
            for (int i = 0; i < GobjSaleList.transform.childCount; i++)
            {
                if (i < YuRenSaleList.Count)
                {
                    // Each child needs a JinxMarketYRSaleItemModelBase component. The item gets
                    // this class's forwarder, not mGetRewardCallBack itself, so a later
                    // SetJinxMarketYuRenSalePage call also changes the callback for items already
                    // filled.
                    GobjSaleList.transform.GetChild(i).GetComponent<JinxMarketYRSaleItemModelBase>().SetItemInfo(YuRenSaleList[i],GetRewardCallBack,_YuRenPageControl.SetBackBtnToCloseShop);
                }
                else
                {
                    GobjSaleList.transform.GetChild(i).gameObject.SetActive(false);
                }
            }
        }
        else
        {
            for (int i = 0; i < GobjSaleList.transform.childCount; i++)
            {
                GobjSaleList.transform.GetChild(i).gameObject.SetActive(false);
            }
        }
    }

    private void GetRewardCallBack()
    {
        mGetRewardCallBack?.Invoke();
    }
    
}
