/*
 * Recycles a fixed pool of NGUI list items so that a long vertical list can be scrolled and grown
 * without creating one object per entry. mChildren is ordered from the bottom of the layout
 * upward: index 0 sits at the bottom edge of the clip region and holds the lowest DataIndex.
 * InitWrapContent must run first, because it captures the extents, the start scroll position and
 * the bottom edge, wires the panel's onClipMove to WrapContent and builds the pool. After that,
 * WrapContent moves one item from one end of the pool to the other each time an item crosses an
 * extent marker. AddSingleItem grows the pool up to maxItemCount and then recycles or renumbers
 * items, deferring layout to the end of the frame.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class UIScrollViewLooperList : MonoBehaviour
{
    /// <summary>
    /// Vertical gap in local units added after each item when items are stacked.
    /// </summary>
    [SerializeField]
    private float offset = 6f;

    // 预制体
    [SerializeField] private GameObject prefab;

    // item之间的锚点关系
    [SerializeField] private Transform anchorsTarget;

    // 列表的父物体
    [SerializeField] private Transform listParent;

    // 最大的的极限值
    [SerializeField] private Transform maxExtents;

    // 最小的极限值
    [SerializeField] private Transform minExtents;

    // 最大数量
    [SerializeField] private int maxItemCount;

    // panel拉伸时图标的偏移
    [SerializeField] private int anchorsOffset;

    [SerializeField] private UIPanel mPanel;

    [SerializeField] private UIScrollView mScroll;

    [SerializeField] private UIDragResize dragResize;

    // 当前ScrollView的位置
    private float svLastPos;

    // 极限值的世界坐标
    private Vector3 maxExtentsWorldPos, minExtentsWorldPos;

    //ItemList初始化的时候回调，添加额外的初始化
    private Action<GameObject> onAddLooperItem = null;

    // ui窗口的底部的Bounds坐标
    private Vector3 DiBuPos;

    // 缓存记录
    private List<LooperListItem> mChildren = new List<LooperListItem>();

    /// <summary>
    /// NGUI stores the clip region as (center x, center y, width, height), so z is the clip width.
    /// </summary>
    public float GetPanelWidth()
    {
        return mPanel.baseClipRegion.z;
    }

    /// <summary>
    /// Builds min(dataCount, maxItemCount) items, numbers them from 0 at the bottom, and lays them
    /// out at the end of the frame; _onAddLooperItem runs before each item's own InitItem and is
    /// kept for AddSingleItem.
    /// </summary>
    public void InitWrapContent(int dataCount, Action<GameObject> _onAddLooperItem = null)
    {
        onAddLooperItem = _onAddLooperItem;

        //设置极限值，一般是最上和最下的位置
        maxExtentsWorldPos = maxExtents.position;
        // The extent markers are read once here, so moving them later has no effect on wrapping.
        minExtentsWorldPos = minExtents.position;

        // 当窗口移动的时候会回调
        mPanel.onClipMove = OnMove;

        // ScrollView开始的位置
        svLastPos = mScroll.transform.localPosition.y;

        // 窗口底部的Bounds坐标
        DiBuPos = new Vector3(0, mPanel.baseClipRegion.w * -.5f + mPanel.baseClipRegion.y, 0);

        // 可以拖动改变高度
        if (dragResize != null)
        {
            // Without a UIDragResize, no restacking happens when the panel height changes.
            dragResize.onDragCallback = OnDragCallback;
        }

        // 创建预制体item
        if (listParent.transform == null)
        {
            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupByLocalKey("UnknowError_RestartGameTryAgain");
        }
        else
        {
            for (int i = 0; i < dataCount; i++)
            {
                if (i == maxItemCount)
                    break;
                var mItem = NGUITools.AddChild(listParent.gameObject, prefab);
                if (_onAddLooperItem != null)
                {
                    _onAddLooperItem(mItem);
                }

                var listItem = mItem.GetComponent<LooperListItem>();
                listItem.InitItem();
                listItem.SetUIWidgetAnchors(anchorsTarget, anchorsOffset);
                // Inserting at 0 puts each new item at the bottom, which the renumbering below
                // relies on.
                mChildren.Insert(0, listItem);
            }

            //设置每个Item的位置
            if (mChildren.Count > 0)
            {
                for (int i = 0; i < mChildren.Count; i++)
                {
                    // Index 0 gets DataIndex 0, so the bottom item shows the first entry.
                    mChildren[i].SetDataIndex(i);
                    mChildren[i].RefreshItem();
                }

                DelayDrawListPos(() =>
                {
                    var position = DiBuPos;
                    for (int i = 0; i < mChildren.Count; i++)
                    {
                        var t = mChildren[i];
                        var bounds = NGUIMath.CalculateRelativeWidgetBounds(t.transform);
                        // Lifts the pivot by the distance from the pivot to the bounds' lower
                        // edge, so the item's lower edge rests on the running y. For example, with
                        // a clip height of 400 centred at y 0, y starts at -200, and an item with
                        // bounds center y -30 and extents y 30 gets its pivot at -140; the next
                        // item then starts from -134.
                        position.y += bounds.extents.y - bounds.center.y;
                        t.SetPos(position);
                        position.y += this.offset;
                    }
                });
            }
        }
    }

    // ItemList增加显示更多高度的时候会调用这个回调，检查现在滑动位置是否已经是最底部
    private void OnDragCallback()
    {
        // Restacks every item above mChildren[0], keeping that item where it is; after the loop
        // lastItem is the topmost item, and it stays null when there is only one item.
        if (mChildren.Count > 0)
        {
            LooperListItem lastItem = null;
            var mLocalPosition = mChildren[0].transform.localPosition;
            for (int i = 1; i < mChildren.Count; i++)
            {
                lastItem = mChildren[i];
                var bounds = NGUIMath.CalculateRelativeWidgetBounds(lastItem.transform);
                mLocalPosition.y += bounds.extents.y - bounds.center.y + offset;
                lastItem.SetPos(mLocalPosition);
            }

            // 检查现在滑动位置是否已经是最底部
            if (lastItem != null)
            {
                var Corners = lastItem.GetCorners();
                if (Corners == null)
                {
                    JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupByLocalKey("UnknowError_RestartGameTryAgain");
                }
                else
                {
                    // When the top item's corner is inside the panel, the scroll view is pulled
                    // back within its bounds on the vertical axis only, with the animated,
                    // non-instant move.
                    if (mPanel.IsVisible(Corners[1]))
                        mScroll.RestrictWithinBounds(false, false, true);
                }
            }
        }
    }

    // 添加一个Item
    public void AddSingleItem()
    {
        // Below capacity, a new item is added at the bottom and all items are renumbered and
        // relaid out. At capacity, no object is created; the else branch reads mChildren[0], so it
        // needs at least one item.
        if (mChildren.Count < maxItemCount)
        {
            if (listParent.transform == null)
            {
                JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupByLocalKey("UnknowError_RestartGameTryAgain");
            }
            else
            {
                var mItem = NGUITools.AddChild(listParent.gameObject, prefab);
                if (onAddLooperItem != null)
                {
                    onAddLooperItem(mItem);
                }

                var listItem = mItem.GetComponent<LooperListItem>();
                listItem.InitItem();
                listItem.SetUIWidgetAnchors(anchorsTarget, anchorsOffset);
                mChildren.Insert(0, listItem);

                for (int i = 0; i < mChildren.Count; i++)
                {
                    mChildren[i].SetDataIndex(i);
                    mChildren[i].RefreshItem();
                }

                DelayDrawListPos(() =>
                {
                    var position = DiBuPos;
                    for (int i = 0; i < mChildren.Count; i++)
                    {
                        var t = mChildren[i];
                        var bounds = NGUIMath.CalculateRelativeWidgetBounds(t.transform);
                        position.y += bounds.extents.y - bounds.center.y;
                        t.SetPos(position);
                        position.y += this.offset;
                    }
                });
            }
        }
        else
        {
            // 检查最后的Item有没有被渲染
            var item = mChildren[0];
            // When the bottom item already shows entry 0 and is visible, the top item is recycled
            // into the bottom slot as the new entry 0.
            if (item.DataIndex == 0)
            {
                var Corners = item.GetCorners();
                if (Corners == null)
                {
                    JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupByLocalKey("UnknowError_RestartGameTryAgain");
                    return;
                }


                Debug.Log("已经在最底部了");
                if (mPanel.IsVisible(Corners[1]))
                {
                    Debug.Log("最底部的Item有被渲染");
                    var lastItem = mChildren[mChildren.Count - 1];
                    // Moving the last item to the front keeps the bottom-to-top order; the
                    // remaining items are renumbered 1..n-1 but not refreshed.
                    mChildren.Insert(0, lastItem);
                    mChildren.RemoveAt(mChildren.Count - 1);
                    lastItem.SetDataIndex(0);
                    lastItem.RefreshItem();

                    for (int i = 1; i < mChildren.Count; i++)
                    {
                        mChildren[i].SetDataIndex(i);
                    }

                    DelayDrawListPos(() =>
                    {
                        var position = DiBuPos;
                        for (int i = 0; i < mChildren.Count; i++)
                        {
                            var t = mChildren[i];
                            var bounds = NGUIMath.CalculateRelativeWidgetBounds(t.transform);
                            position.y += bounds.extents.y - bounds.center.y;
                            t.SetPos(position);
                            position.y += offset;
                        }
                    });

                    return;
                }
            }

            // 检查最高的Item有没有被渲染
            if ((item = mChildren[mChildren.Count - 1]).IsLimitItem())
            {
                // When the top item is the limit item and visible, all items are refreshed and
                // restacked downward from the top item's position as it stands when the deferred
                // action runs.
                var Corners = item.GetCorners();
                if (Corners == null)
                {
                    JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupByLocalKey("UnknowError_RestartGameTryAgain");
                    return;
                }

                Debug.Log($"mPanel.IsVisible(Corners[0])==={mPanel.IsVisible(Corners[0])}");
                if (mPanel.IsVisible(Corners[0]))
                {
                    for (int i = 0; i < mChildren.Count; i++)
                        mChildren[i].RefreshItem();
                    DelayDrawListPos(() =>
                    {
                        var position = mChildren[mChildren.Count - 1].transform.localPosition;
                        for (int i = mChildren.Count - 1; i >= 0; i--)
                        {
                            var t = mChildren[i];
                            t.SetPos(position);
                            var bounds = NGUIMath.CalculateRelativeWidgetBounds(t.transform);
                            // Each item below is placed lower by the current item's
                            // pivot-to-lower-edge distance plus offset.
                            position.y -= bounds.extents.y - bounds.center.y + offset;
                        }
                    });

                    return;
                }
            }

            // 刷新数据
            for (int i = 0; i < mChildren.Count; i++)
            {
                // In the remaining case, every item's DataIndex is shifted up by one; only
                // SetDataIndex is called here, with no RefreshItem or repositioning.
                item = mChildren[i];
                item.SetDataIndex(item.DataIndex + 1);
            }
        }
    }

    // 因为没有更新bounds，这个时候计算bounds是不对的，必须要Canvas下一帧更新以后
    private void DelayDrawListPos(Action DrawListPos)
    {
        // 需要延时，因为NGUI的bounds在当前帧情况下，需要下一帧才会计算出来，所以使用协程在下一帧计算
        StartCoroutine(StartDelayDrawListPos(DrawListPos));
    }

    /// <summary>
    /// WaitForEndOfFrame resumes after the frame has been rendered. Each call runs in its own
    /// coroutine on this component, so deactivating the object drops any pending layouts.
    /// </summary>
    private IEnumerator StartDelayDrawListPos(Action DrawListPos)
    {
        yield return new WaitForEndOfFrame();
        DrawListPos?.Invoke();
    }

    // 滚动窗口触发的事件
    private void OnMove(UIPanel panel)
    {
        WrapContent();
    }

    // 滚动的时候计算Item的排序
    public void WrapContent()
    {
        // Compares the scroll view's local y with the last recorded value and recycles at most one
        // item per call. InvalidateBounds is called on every call, even when nothing moved.
        var panelY = mScroll.transform.localPosition.y;
        var moveDis = panelY - svLastPos;

        // svLastPos is only updated past the 0.05 threshold, so smaller moves add up until they
        // cross it.
        if (Mathf.Abs(moveDis) >= .05)
        {
            svLastPos = mScroll.transform.localPosition.y;
            var isUp = moveDis > 0;
            Debug.Log($"moveDis==={moveDis}");
            if (isUp)
            {
                //如果isup就是往上滑动
                //是往上滑动,需要往mod->min的方向添加
                var topItem = mChildren[0];
                // Moving up is stopped once the item at index 0 already shows entry 0.
                if (topItem.DataIndex != 0)
                {
                    var bottomItem = mChildren[mChildren.Count - 1];
                    var Corners = bottomItem.GetCorners();
                    if (Corners == null)
                    {
                        JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupByLocalKey("UnknowError_RestartGameTryAgain");
                        return;
                    }

                    // The item at the top end is recycled once its Corners[0] rises to or above
                    // the max extent. It then moves to index 0 with the DataIndex one below the
                    // old first item.
                    if (Corners[0].y >= maxExtentsWorldPos.y)
                    {
                        mChildren.Insert(0, bottomItem);
                        mChildren.RemoveAt(mChildren.Count - 1);
                        bottomItem.SetDataIndex(topItem.DataIndex - 1);
                        bottomItem.RefreshItem();
                        var bounds = NGUIMath.CalculateRelativeWidgetBounds(topItem.transform);
                        var position = topItem.transform.localPosition;
                        // The item is placed right away, below the old first item, by the old
                        // first item's pivot-to-lower-edge distance plus offset.
                        position.y -= bounds.extents.y - bounds.center.y + offset;
                        bottomItem.SetPos(position);
                    }
                }
            }
            else
            {
                var lastItem = mChildren[mChildren.Count - 1];
                // Moving down is stopped once the top item reports IsLastItem.
                if (!lastItem.IsLastItem())
                {
                    var firstItem = mChildren[0];
                    var Corners = firstItem.GetCorners();
                    if (Corners == null)
                    {
                        JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupByLocalKey("UnknowError_RestartGameTryAgain");
                        return;
                    }

                    //下滑,需要向min->max添加
                    if (Corners[1].y < minExtentsWorldPos.y)
                    {
                        // The bottom item is recycled once its Corners[1] drops below the min
                        // extent, taking the DataIndex one above the old top item.
                        mChildren.Add(firstItem);
                        mChildren.RemoveAt(0);
                        firstItem.SetDataIndex(lastItem.DataIndex + 1);
                        firstItem.RefreshItem();
                        DelayDrawListPos(() =>
                        {
                            var position = lastItem.transform.localPosition;
                            var bounds = NGUIMath.CalculateRelativeWidgetBounds(firstItem.transform);
                            // The position is deferred because it uses the recycled item's own
                            // bounds after RefreshItem, stacking it above the old top item.
                            position.y += bounds.extents.y - bounds.center.y + offset;
                            firstItem.SetPos(position);
                        });
                    }
                }
            }
        }

        mScroll.InvalidateBounds();
    }

}
