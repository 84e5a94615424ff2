/*
 * Adapts UIWrapContent's item-initialization hook to a simpler callback that receives the real
 * data index and the row's GameObject.
 */
using System;
using UnityEngine;

public class JinxEventRankListWrapContent : UIWrapContent
{
    private Action<int, GameObject> onRefreshItem;

    protected override void Start()
    {
        base.Start();
        onInitializeItem = OnRefreshItem;
    }

    public void SetOnRefreshItem(Action<int, GameObject> onRefreshItem)
    {
        this.onRefreshItem = onRefreshItem;
    }

    private void OnRefreshItem(GameObject go, int wrapIndex, int realIndex)
    {
        // The wrap index is dropped; with no callback registered, a refresh does nothing.
        onRefreshItem?.Invoke(realIndex, go);
    }
}
