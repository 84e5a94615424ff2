/*
 * Scrollable list of level entries built on a wrap content that recycles a fixed set of item
 * views. The wrap content keeps its indices at zero or below and this class negates them, so
 * position 0 shows the last showable entry and deeper positions show earlier ones. ItemListCache
 * maps each bound level to its item, which lets SetRewardIsGot update a visible entry. Setup runs
 * once, on the first ShowLieBiaoPage; GroupUpSuccessRefreshList only recomputes the bounds and
 * defers child repositioning to the next show.
 */
using System;
using System.Collections.Generic;
using BrireRel;
using UnityEngine;

public class LeiLiLieBiaoManager : MonoBehaviour
{
    /// <summary>
    /// 所有列表元素的脚本
    /// </summary>
    [SerializeField]
    private List<LeiLiListItemUIViewModel> ItemList;

    [SerializeField]
    private LeiLiLieBiaoWrapContent wrapContent;

    [SerializeField]
    private UIScrollView scrollView;

    /// <summary>
    /// 开始时的位置
    /// </summary>
    private float listStartHeigh = -7;

    /// <summary>
    /// 开始结束时的位置
    /// </summary>
    private float maxtargetPosY = -1;

    /// <summary>
    /// 由于列表元素脚本在场景中，无法保存数据，需要手动保存
    /// </summary>
    private Dictionary<int, LeiLiListItemUIViewModel> ItemListCache =
        new Dictionary<int, LeiLiListItemUIViewModel>();

    private LeiLiAllDataManager dataManager
    {
        get { return JinxServiceFactory.SharedJinxServiceFactory().GetLeiLiDataManager(); }
    }

    /// <summary>
    /// 当组队成功需要重新刷新表时，无法立即自动调整，需要手动调整。NeedResetChildPos：需要设置时为ture，调整完后设置为false
    /// </summary>
    private bool NeedResetChildPos = false;

    /// <summary>
    /// 是否已经初始化好，已经初始化好后需要等于true
    /// </summary>
    private bool mIsInitList = false;

    /// <summary>
    /// 点击返回返回的page
    /// </summary>
    private Action mReturnToHomePage;

    public void InitLieBiao(Action returnToHomePage)
    {
        mReturnToHomePage = returnToHomePage;
    }

    /// <summary>
    /// 初始化列表
    /// </summary>
    private void InitLeiLiList()
    {
        if (!mIsInitList)
        {
            mIsInitList = true;
            //获取当前等级之前的最后一个，当前页面只显示当前等级的3个要少一个就是MaxIndex
            int maxIndex = dataManager.GetLessCanShowLeiLiDataIndex();
            //前面少3个，减去ItemList数量为最小,缺少的在滑动到下边界时进行设置
            wrapContent.minIndex = -maxIndex;
            //最小页面最大等级从1开始，所以是0
            wrapContent.maxIndex = 0;
            wrapContent.SetResetItemCallBack(ResetItem);
            // The furthest scroll offset is the start position plus the height of maxIndex + 1
            // items, minus the panel's clip height. For example, start -7, itemSize 100, maxIndex
            // 5 and clip height 300 give -7 + 600 - 300 = 293.
            maxtargetPosY = listStartHeigh + wrapContent.itemSize * (maxIndex + 1) -
                            scrollView.GetComponent<UIPanel>().baseClipRegion.w;
            //第一次主动初始化物品
            for (int i = 0, count = ItemList.Count; i < count; i++)
            {
                // The first pass uses i directly as a positive index, so ItemList[0] shows entry
                // maxIndex and ItemList[1] shows entry maxIndex - 1. Items past maxIndex are left
                // unbound.
                ResetItem(ItemList[i], i, true);
            }

            scrollView.ResetPosition();
        }
    }

    public void GroupUpSuccessRefreshList()
    {
        if (mIsInitList)
        {
            int maxIndex = dataManager.GetLessCanShowLeiLiDataIndex();
            wrapContent.minIndex = -maxIndex;
            maxtargetPosY = listStartHeigh + wrapContent.itemSize * (maxIndex) -
                            scrollView.GetComponent<UIPanel>().baseClipRegion.w;
            // ResetChildPositions is not called here but on the next ShowLieBiaoPage, which also
            // clears the flag.
            NeedResetChildPos = true;
        }
    }

    public void SetRewardIsGot(int leiLiNumber, int rewardIndex)
    {
        // Calls made before initialisation, or for a level with no bound item, are ignored.
        if (mIsInitList && ItemListCache.TryGetValue(leiLiNumber, out LeiLiListItemUIViewModel getItem))
        {
            getItem.SetRewardIsGot(rewardIndex);
        }
    }

    public void ShowLieBiaoPage(int index)
    {
        gameObject.SetActive(true);
        InitLeiLiList();
        if (NeedResetChildPos)
        {
            NeedResetChildPos = false;
            wrapContent.ResetChildPositions();
        }

        ResetPanel(index);
    }

    public void HideLieBiaoPage()
    {
        gameObject.SetActive(false);
    }

    private void ResetItem(int wrapIndex, int realIndex)
    {
        if (wrapIndex < 0 || wrapIndex >= ItemList.Count)
        {
            return;
        }

        // Wrap indices run from 0 down to -maxIndex, so negating them gives the 0..maxIndex range
        // the other overload expects.
        ResetItem(ItemList[wrapIndex], -realIndex, false);
    }

    private void ResetItem(LeiLiListItemUIViewModel item, int realIndex, bool isInit)
    {
        if (item == null)
        {
            return;
        }

        if (realIndex < 0 || realIndex > dataManager.GetLessCanShowLeiLiDataIndex())
        {
            return;
        }

        if (!isInit)
        {
            ItemListCache.Remove(item.LeiLiNumber);
        }

        // The data index is maxIndex - realIndex: with maxIndex 5, realIndex 0 shows entry 5 and
        // realIndex 2 shows entry 3.
        var data = dataManager.GetLeiLiDataList()[dataManager.GetLessCanShowLeiLiDataIndex() - realIndex];
        item.SetHuiZhangShuJu(data);
        // Removing any existing entry for this level first keeps one item per level and stops
        // Dictionary.Add from throwing on a duplicate key.
        if (ItemListCache.ContainsKey(data.Level))
        {
            ItemListCache.Remove(data.Level);
        }

        ItemListCache.Add(data.Level, item);
    }

    private void ResetPanel(int index)
    {
        // Uses the same reversal as ResetItem, then clamps the result to [listStartHeigh,
        // maxtargetPosY]. With the numbers above, index 5 gives -7, index 1 gives 393 clamped to
        // 293, and the default -1 gives 593, also clamped to 293.
        index = dataManager.GetLessCanShowLeiLiDataIndex() - index;
        float targetPosY = (listStartHeigh + index * wrapContent.itemSize);
        if (targetPosY > maxtargetPosY)
        {
            targetPosY = maxtargetPosY;
        }
        else if (targetPosY < listStartHeigh)
        {
            targetPosY = listStartHeigh;
        }

        SpringPanel.Begin(scrollView.gameObject,
            new Vector3(0, targetPosY, 0), 8f);
    }

    private void ReturnToHomePage()
    {
        mReturnToHomePage?.Invoke();
    }
}
