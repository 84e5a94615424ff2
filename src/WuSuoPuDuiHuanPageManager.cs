/*
 * Builds the exchange page by walking the data manager's linked list of configs in order. Each
 * config is bound to the item view model on the first child of the matching slot in
 * curDuiHuanItemPaPaList. Each item is linked to the one before it through Next, which forms the
 * chain that items follow after an exchange. Each item's starting state comes from
 * CheckDuiHuanState. The slot list must hold at least as many entries as there are configs,
 * because index follows the list node by node.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class WuSuoPuDuiHuanPageManager : MonoBehaviour
{
    [SerializeField]
    private List<Transform> curDuiHuanItemPaPaList;

    private WuSuoPuDataManager dataManager
    {
        get { return JinxServiceFactory.SharedJinxServiceFactory().GetWuSuoPuDataManager(); }
    }

    public void IniteDuiHuanPage(Action onCloseGoodsDetailWindow, Action<bool> setYeQianRedPoint)
    {
        InitNormalDuiHuanList(onCloseGoodsDetailWindow, setYeQianRedPoint);
    }

    private void InitNormalDuiHuanList(Action onCloseGoodsDetailWindow, Action<bool> setYeQianRedPoint)
    {
        var curDuiHuanLinked = dataManager.GetCurDuiHuanConfigs().First;
        WuSuoPuDuiHuanItemUIViewModel curItem = null;
        int index = 0;
        while (curDuiHuanLinked != null)
        {
            if (curItem == null)
            {
                // The first config becomes the head of the chain; later ones are attached through
                // Next.
                curItem = curDuiHuanItemPaPaList[index].GetChild(0).GetComponent<WuSuoPuDuiHuanItemUIViewModel>();
            }
            else
            {
                curItem.Next = curDuiHuanItemPaPaList[index].GetChild(0).GetComponent<WuSuoPuDuiHuanItemUIViewModel>();
                curItem = curItem.Next;
            }

            curItem.IniteDuiHuanItem(curDuiHuanLinked.Value, CheckDuiHuanState(curDuiHuanLinked),
                onCloseGoodsDetailWindow);
            curItem.SetCallback(setYeQianRedPoint);

            curDuiHuanLinked = curDuiHuanLinked.Next;
            index++;
        }
    }

    private DuiHuanStateType CheckDuiHuanState(LinkedListNode<WuSuoPuDuiHuanConfig> curDuiHuan)
    {
        // The second argument is true only for the first node in the list.
        bool isFinishDuiHuan = dataManager.YiDuiHuanJiangLi(curDuiHuan.Value.DuiHuanID, curDuiHuan.Previous == null)
            .JieFaLaoZheng() == 6666;
        // Defaults to Done. An item not yet at 6666 becomes Now if it is first or its predecessor
        // is at 6666, and WeiLai otherwise. Example: with results A at 6666, B not and C not, the
        // states are A Done, B Now and C WeiLai.
        DuiHuanStateType curStatus = DuiHuanStateType.Done;
        if (!isFinishDuiHuan)
        {
            if (curDuiHuan.Previous == null)
                curStatus = DuiHuanStateType.Now;
            else
                curStatus = dataManager.YiDuiHuanJiangLi(curDuiHuan.Previous.Value.DuiHuanID, true).JieFaLaoZheng() == 6666
                    ? DuiHuanStateType.Now
                    : DuiHuanStateType.WeiLai;
        }
        return curStatus;
    }

    public void ShowPage(bool show)
    {
        gameObject.SetActive(show);
    }
}
