/*
 * Normal task list that hides itself once the data holds no normal tasks. After each item finishes
 * moving out, it decrements its item count, rechecks its visibility, re-lays out its items and
 * invokes the callback set by SetRefreshRenWuListPositionCallback.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LeiLiNormalRenWuHomeLieBiao : LeiLiRenWuHomeLieBiaoBase<LeiLiHomeRenWuItemUIViewModel>
{
    private Action refreshRenWuListPosition;

    public override bool NeedHideList => mConfigs.Count <= 0;

    protected override List<LeiLiRenWuConfigData> mConfigs => dataManager.GetNormalRenWuConfig ();

    protected override string ItemModelPathName => "UI/LeiLi/~~LeiliRenwuNormal";

    public void SetRefreshRenWuListPositionCallback (Action callback)
    {
        refreshRenWuListPosition = callback;
    }

    protected override void SetRenWuItem (LeiLiHomeRenWuItemUIViewModel item, LeiLiRenWuConfigData config)
    {
        base.SetRenWuItem (item, config);
        // Adds the move-out hook after the base class has wired the shared callbacks and shown the
        // item.
        item.SetOnFinishMoveOutDongHuaCallback (OnFinishMoveOutRenWuItem);
    }

    private void OnFinishMoveOutRenWuItem ()
    {
        renWuItemCount--;
        gameObject.SetActive (!NeedHideList);
        RefreshListPosition ();
        refreshRenWuListPosition?.Invoke ();
    }
}
