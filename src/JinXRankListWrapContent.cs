/*
 * Bridges the wrap content's item callback to a caller-supplied handler, passing each refreshed
 * item's real index and its GameObject.
 */
using UnityEngine;
using DG.Tweening;
using System;
public class JinXRankListWrapContent : UIWrapContent
{
    private Action<int, GameObject> onRefreshItem;
    // Use this for initialization
    protected override void Start()
    {
        base.Start();
        // Hooks the refresh after base.Start, routing every item initialize through OnRefreshItem.
        onInitializeItem = OnRefreshItem;
    }
    public void SetOnRefreshItem(Action<int, GameObject> onRefreshItem)
    {
        this.onRefreshItem = onRefreshItem;
    }
    public void OnRefreshItem(GameObject go, int wrapIndex, int realIndex)
    {
        // Refreshes before SetOnRefreshItem is called are dropped; the wrap index is never
        // forwarded.
        if (onRefreshItem != null)
        {
            onRefreshItem(realIndex, go);
        }
    }
}
