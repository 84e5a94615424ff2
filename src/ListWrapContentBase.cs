/*
 * Generic UIWrapContent that forwards each item refresh to a callback, passing the negated real
 * index and the item's component of type T.
 */
using System;
using UnityEngine;
using DG.Tweening;



public class ListWrapContentBase<T> : UIWrapContent
    where T : Component
{
    Action<int, T> mOnRefreshItem;
    public void InitWrapContent(Action<int, T> onRefreshItem)
    {
        mOnRefreshItem = onRefreshItem;
    }

    protected override void Start()
    {
        base.Start();
        onInitializeItem = OnRefreshItem;
    }

    void OnRefreshItem(GameObject go, int wrapIndex, int realIndex)
    {
        // Example: realIndex -3 gives index 3; refreshes before InitWrapContent are skipped by the
        // null check.
        mOnRefreshItem?.Invoke(-realIndex, go.GetComponent<T>());
    }
}
