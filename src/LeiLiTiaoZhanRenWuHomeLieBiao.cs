/*
 * Challenge task list that hides when no configs remain and, like the normal list, updates itself
 * and notifies its owner when an item finishes moving out.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LeiLiTiaoZhanRenWuHomeLieBiao : LeiLiRenWuHomeLieBiaoBase<LeiLiHomeTiaoZhanRenWuItemUIViewModel>
{
    private Action onFinishMoveOutCallback;

    public override bool NeedHideList => mConfigs.Count <= 0;

    protected override List<LeiLiRenWuConfigData> mConfigs => dataManager.GetTiaoZhanRenWuConfig ();

    protected override string ItemModelPathName => "UI/LeiLi/~~LeiliRenwuSpe";

    public void SetOnFinishMoveOutDongHuaCallback (Action callback)
    {
        onFinishMoveOutCallback = callback;
    }

    protected override void SetRenWuItem (LeiLiHomeTiaoZhanRenWuItemUIViewModel item, LeiLiRenWuConfigData config)
    {
        base.SetRenWuItem (item, config);
        item.SetOnFinishMoveOutDongHuaCallback (OnFinishMoveOutRenWuItem);
    }

    private void OnFinishMoveOutRenWuItem (bool jiXuShiYong)
    {
        // When jiXuShiYong is true, the item stays counted and the list, its layout and the owner
        // callback are left untouched. Only false triggers the decrement, the visibility check,
        // the relayout and the callback.
        if (!jiXuShiYong)
        {
            renWuItemCount--;
            gameObject.SetActive (!NeedHideList);
            RefreshListPosition ();
            onFinishMoveOutCallback?.Invoke ();
        }
    }
}
