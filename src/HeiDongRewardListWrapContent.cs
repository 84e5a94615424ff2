/*
 * Adapts the wrap content's item callback to the list manager's. realIndex is negated, so slots
 * with realIndex 0, -1, -2 reach the manager as rows 0, 1, 2.
 */
using UnityEngine;

public class HeiDongRewardListWrapContent : UIWrapContent
{
    private System.Action<int, GameObject> mOnRefreshItem;

    public void InitWrapContent(System.Action<int, GameObject> onRefreshItem)
    {
        mOnRefreshItem = onRefreshItem;
    }

    protected override void Start()
    {
        base.Start();
        // Hooked in Start after the base setup; until InitWrapContent runs, callbacks do nothing.
        onInitializeItem = OnRefreshItem;
    }

    private void OnRefreshItem(GameObject go, int wrapIndex, int realIndex)
    {
        mOnRefreshItem?.Invoke(-realIndex, go);
    }
}
