/*
 * Builds the exchange page. It walks the data manager's linked list of exchange configs and loads
 * one pooled item per config under the parent at the same position. The items are chained through
 * Next so that finishing one activates the following one. OnCloseEvent unsubscribes every child
 * item and returns it to the pool. A shortage report opens the HeiXiBai window when the HeiMaoBi
 * count can cover it, and otherwise shows a tip.
 */
using BrireRel;
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;

public class XunBaoDuiHuanPageManager : MonoBehaviour
{
    [SerializeField]
    private List<Transform> curDuiHuanItemPaPaList;

    private XunBaoDataManager dataManager => JinxServiceFactory.SharedJinxServiceFactory().GetXunBaoDataManager();
    private System.Action mShowHeiXiBaiWindow;

    public async Task IniteDuiHuanPage(System.Action onCloseGoodsDetailWindow, System.Action<bool> setYeQianRedPoint, System.Action showHeiXiBaiWindow)
    {
        mShowHeiXiBaiWindow = showHeiXiBaiWindow;
        await InitNormalDuiHuanList(onCloseGoodsDetailWindow, setYeQianRedPoint);
    }

    public void OnCloseEvent()
    {
        for (int i = 0; i < curDuiHuanItemPaPaList.Count; i++)
        {
            for (int j = 0; j < curDuiHuanItemPaPaList[i].childCount; j++)
            {
                curDuiHuanItemPaPaList[i].GetChild(j).GetComponent<XunBaoDuiHuanItemUIViewModel>().OnCloseEvent();
                ObjectPool.DefaultObjectPool.returnObjectToPool(curDuiHuanItemPaPaList[i].GetChild(j).gameObject);
            }
        }
    }

    private async Task InitNormalDuiHuanList(System.Action onCloseGoodsDetailWindow, System.Action<bool> setYeQianRedPoint)
    {
        var curDuiHuan = dataManager.GetCurDuiHuanConfigs().First;
        XunBaoDuiHuanItemUIViewModel temp = null;//当前Item
        int index = 0;
        while (curDuiHuan != null)
        {
            // The first item has no predecessor to link from. Each later item is stored in the
            // previous item's Next before it is initialised.
            if (temp == null)
            {
                temp = await LoadItem(index);
                temp.IniteDuiHuanItem(curDuiHuan.Value, CheckDuiHuanState(curDuiHuan), onCloseGoodsDetailWindow);
                temp.SetCallback(setYeQianRedPoint, OnHuoBiBuZu);
                curDuiHuan = curDuiHuan.Next;
                index++;
            }
            else
            {
                temp.Next = await LoadItem(index);
                temp = temp.Next;
                temp.IniteDuiHuanItem(curDuiHuan.Value, CheckDuiHuanState(curDuiHuan), onCloseGoodsDetailWindow);
                temp.SetCallback(setYeQianRedPoint, OnHuoBiBuZu);
                curDuiHuan = curDuiHuan.Next;
                index++;
            }
        }
    }

    private async Task<XunBaoDuiHuanItemUIViewModel> LoadItem(int index)
    {
        var item = await ObjectPool.DefaultObjectPool.GetObjectFromPool("BigEvent/XunBao/~~AiNiLuGift");
        // curDuiHuanItemPaPaList needs at least one parent per config, because item i goes under
        // parent i.
        item.transform.parent = curDuiHuanItemPaPaList[index];
        item.transform.localPosition = Vector3.zero;
        item.transform.localEulerAngles = Vector3.zero;
        item.transform.localScale = Vector3.one;
        item.SetActive(true);

        return item.GetComponent<XunBaoDuiHuanItemUIViewModel>();
    }

    /// <summary>
    /// An item is Done when its own stored value decodes to 6666. Otherwise it is Now if it is the
    /// first config or its predecessor decodes to 6666, and WeiLai if not. For example, with the
    /// first two done, the third is Now and the fourth is WeiLai.
    /// </summary>
    private DuiHuanStateType CheckDuiHuanState(LinkedListNode<XunBaoDuiHuanConfig> curDuiHuan)
    {
        var haveDone = (FaLaoHuHang.JieFaLaoZheng(dataManager.YiDuiHuanJiangLi(curDuiHuan.Value.DuiHuanID)) == 6666);
        var state = DuiHuanStateType.Done;
        if (!haveDone)
        {
            if(curDuiHuan.Previous == null)
            {
                state = DuiHuanStateType.Now;
            }
            else
            {
                state = FaLaoHuHang.JieFaLaoZheng(dataManager.YiDuiHuanJiangLi(curDuiHuan.Previous.Value.DuiHuanID)) == 6666 ? DuiHuanStateType.Now : DuiHuanStateType.WeiLai;
            }
        }

        return state;
    }
    
    public void ShowPage(bool show)
    {
        gameObject.SetActive(show);
    }

    private void ClickShowHeiXiBaiWindow()
    {
        mShowHeiXiBaiWindow?.Invoke();
    }

    private void OnHuoBiBuZu(int cost)
    {
        // The count is divided by 1000 with integer division. Against a cost of 25, a count of
        // 25999 passes but 24999 does not.
        if(dataManager.GetHeiMaoBiCount() / 1000 >= cost)
        {
            ClickShowHeiXiBaiWindow();
        }
        else
        {
            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupByLocalKey("MaoMaoDHBiBuZhuTips");
        }
    }
}
