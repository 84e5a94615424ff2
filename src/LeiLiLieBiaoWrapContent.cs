/*
 * Wrap list that forwards each item's wrap and real index to a settable callback. The callback is
 * read on each call, so it may be set after Start.
 */
using UnityEngine;
using System;

public class LeiLiLieBiaoWrapContent : UIWrapContent
{
    private Action<int, int> mResetItem;
    protected override void Start()
    {
        base.Start();

        onInitializeItem = (go, wrapIndex, realIndex) =>
        {
            mResetItem?.Invoke(wrapIndex, realIndex);
        };
    }

    public void SetResetItemCallBack(Action<int, int> callBack)
    {
        mResetItem = callBack;
    }
}
