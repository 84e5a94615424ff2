/*
 * Builds the JXDG exchange page. It walks the manager's linked list of exchange entries in step
 * with the slot transforms, binds each slot's first-child item view, and chains the views through
 * Next. Each entry's state comes from redemption markers: Done if its own marker unwraps to 6666,
 * Now if it is first or its predecessor is done, otherwise WeiLai. The Now item is kept for
 * red-point checks and is replaced whenever an item reports a successful exchange.
 */
using System.Collections.Generic;
using UnityEngine;

public class JXDGDuiHuanPageManager : MonoBehaviour
{
    [SerializeField]
    private GameObject GobjYiChuDuiHuan;
    [SerializeField]
    private GameObject GobjNormalDuiHuan;
    [SerializeField]
    private List<Transform> curDuiHuanItemPaPaList;
    [SerializeField]
    private List<JXDGYiChuDuiHuanItemUIViewModel> YiChuItemModels;

    JXDGDataLoginManager curJXDGDataLoginManager
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetJXDGDataLoginManager();
        }
    }
    private System.Action _clickDuiHuanBthCB;
    /// <summary>
    /// The callback is stored before the list is built, because GetReward invokes it when the
    /// reward page closes.
    /// </summary>
    public void IniteDuiHuanPage(System.Action clickDuiHuanBthCB, System.Action onCloseGoodsDetailWindow)
    {
        _clickDuiHuanBthCB = clickDuiHuanBthCB;
        // 普通兑换
        InitNormalDuiHuanList(onCloseGoodsDetailWindow);

        BrireRel.UIViewEx.SetActiveEx(GobjYiChuDuiHuan, false);
        BrireRel.UIViewEx.SetActiveEx(GobjNormalDuiHuan, true);

    }

    void InitNormalDuiHuanList(System.Action onCloseGoodsDetailWindow)
    {
        // An empty list makes First null, so the loop below returns at once and every slot is left
        // as it was.
        LinkedListNode<JXDGDuiHuanData> curDuiHuanData = curJXDGDataLoginManager.GetCurDuiHuanData().First;
        JXDGDuiHuanItemViewModel curJXDGDuiHuanItemViewModel = null;
        // Stops at whichever runs out first, slots or entries; entries beyond the last slot get no
        // view.
        for (int i = 0; i < curDuiHuanItemPaPaList.Count; i++)
        {
            if (curDuiHuanData == null)
            {
                return;
            }
            // Each slot must hold the item view as its first child.
            JXDGDuiHuanItemViewModel item = curDuiHuanItemPaPaList[i].GetChild(0)
                .GetComponent<JXDGDuiHuanItemViewModel>();

            // Links the previous view to this one, so the views form a chain in list order.
            if (curJXDGDuiHuanItemViewModel != null)
            {
                curJXDGDuiHuanItemViewModel.Next = item;
            }
            curJXDGDuiHuanItemViewModel = item;
            bool isDone = FaLaoHuHang.JieFaLaoZheng(curJXDGDataLoginManager.
                YiDuiHuanJiangLi(curDuiHuanData.Value.DuiHuanID)) == 6666;
            // For entries A, B, C where only A's marker is 6666, A is Done, B is Now because A is
            // done, and C is WeiLai because B is not.
            DuiHuanStateType state = DuiHuanStateType.Done;
            if (isDone == false)
            {
                if (curDuiHuanData.Previous == null)
                {
                    state = DuiHuanStateType.Now;
                }
                else
                {
                    state = FaLaoHuHang.JieFaLaoZheng(curJXDGDataLoginManager.
                        YiDuiHuanJiangLi(curDuiHuanData.Previous.Value.DuiHuanID)) == 6666 ?
                    DuiHuanStateType.Now : DuiHuanStateType.WeiLai;
                }
            }
            item.IniteDuiHuanItem(curDuiHuanData.Value, state, onCloseGoodsDetailWindow);
            item.SetCallback(GetReward, OnDuiHuanSuccess);
            // If several entries come out Now, the last one visited is the one kept.
            if (state == DuiHuanStateType.Now)
            {
                curDuiHuanItemViewMode = item;
            }
            curDuiHuanData = curDuiHuanData.Next;
        }
    }

    public void ShowDuiHuanPage(bool show)
    {
        gameObject.SetActive(show);
    }

    JXDGDuiHuanItemViewModel curDuiHuanItemViewMode;
    private void OnDuiHuanSuccess(JXDGDuiHuanItemViewModel item)
    {
        // Takes whatever item the view reports, including null; a null item clears the tracked one
        // and skips the status update.
        curDuiHuanItemViewMode = item;
        if (curDuiHuanItemViewMode != null)
        {
            curDuiHuanItemViewMode.SetCurStatus(DuiHuanStateType.Now);
        }
    }

    System.Action<List<JinxReward>, string, string> mOnFaJiang;
    private void GetReward(List<JinxReward> rewards, string LM, string FFM)
    {
        // The source labels are set before the reward page opens, so that page can use them.
        chestPlayingUIManager.chestPlayingUIManagerInstance.SetLaiYuan(LM, FFM);
        chestPlayingUIManager.chestPlayingUIManagerInstance.
            GetRewardListShowRewardPage(rewards, () =>
            {
                _clickDuiHuanBthCB?.Invoke();
            }, null, GetRewardWay.Normal);
    }

    public bool RefreshRedPoint()
    {
        // False before any item has been marked Now; otherwise the answer comes from that one
        // item.
        return curDuiHuanItemViewMode != null && curDuiHuanItemViewMode.RefreshRedPoint();
    }
}
