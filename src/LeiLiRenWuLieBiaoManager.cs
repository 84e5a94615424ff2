/*
 * Stacks the daily, normal and challenge task lists vertically inside one scroll view.
 * InitRenWuList wires the shared claim and jump callbacks into all three lists, fills them, then
 * places each list below the previous one with a 20-unit gap. After a level-up, or after a normal
 * item moves out, the lower two lists are tweened to new positions. The scroll bounds are
 * recalculated when the challenge list's tween completes.
 */
using System;
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class LeiLiRenWuLieBiaoManager : MonoBehaviour
{
    [SerializeField]
    private UIScrollView ScrollView;

    [SerializeField]
    private LeiLiDailyRenWuHomeLieBiao dailyRenWuLieBiao;

    [SerializeField]
    private LeiLiNormalRenWuHomeLieBiao NormalRenWuLieBiao;

    [SerializeField]
    private LeiLiTiaoZhanRenWuHomeLieBiao TiaoZhanRenWuLieBiao;

    public void InitRenWuList (Action<int> refreshExp, Action<JumpWay, Hashtable> onTryJump, Action backBtnDo, Action<YueKaState> onBuyYueKaSuccess)
    {
        dailyRenWuLieBiao.SetOnLingQuRenWuCallback (refreshExp);
        dailyRenWuLieBiao.SetOnTryJumpCallback (onTryJump);
        dailyRenWuLieBiao.SetYueKaWindowCallback (backBtnDo, onBuyYueKaSuccess);
        NormalRenWuLieBiao.SetOnLingQuRenWuCallback (refreshExp);
        NormalRenWuLieBiao.SetOnTryJumpCallback (onTryJump);
        NormalRenWuLieBiao.SetRefreshRenWuListPositionCallback (TweenRefreshRenWuList);
        TiaoZhanRenWuLieBiao.SetOnLingQuRenWuCallback (refreshExp);
        TiaoZhanRenWuLieBiao.SetOnTryJumpCallback (onTryJump);
        // The challenge list is the bottom one, so its items leaving only needs a bounds update,
        // not a restack.
        TiaoZhanRenWuLieBiao.SetOnFinishMoveOutDongHuaCallback (UpdatePosition);

        dailyRenWuLieBiao.RefreshRenWuList ();
        NormalRenWuLieBiao.RefreshRenWuList ();
        TiaoZhanRenWuLieBiao.RefreshRenWuList ();

        // Example: a daily list at y 0 with height 300 puts the normal list at -320; a normal
        // height of 200 then puts the challenge list at -540.
        float renWuPosY = dailyRenWuLieBiao.GetPostionY ();
        renWuPosY -= (dailyRenWuLieBiao.ListHeight + 20);
        NormalRenWuLieBiao.SetPositionY (renWuPosY);
        renWuPosY -= (NormalRenWuLieBiao.ListHeight + 20);
        TiaoZhanRenWuLieBiao.SetPositionY (renWuPosY);
    }

    public void OnGroupUpSuccess ()
    {
        // The lists are refreshed before the tween, so positions are computed from the refreshed
        // lists.
        NormalRenWuLieBiao.RefreshRenWuList ();
        TiaoZhanRenWuLieBiao.RefreshRenWuList ();
        TweenRefreshRenWuList ();
    }

    private void TweenRefreshRenWuList ()
    {
        float renWuPosY = dailyRenWuLieBiao.GetPostionY ();
        renWuPosY -= (dailyRenWuLieBiao.ListHeight + 20);

        NormalRenWuLieBiao.TweenPositionY (renWuPosY, 0.2f);

        renWuPosY -= (NormalRenWuLieBiao.ListHeight + 20);
        TiaoZhanRenWuLieBiao.TweenPositionY (renWuPosY, 0.2f).OnComplete (UpdatePosition);
    }

    private void UpdatePosition ()
    {
        ScrollView.InvalidateBounds ();
        // Recalculates the bounds and pulls the content back inside them if it now overshoots.
        ScrollView.RestrictWithinBounds (false, false, true);
    }

    public void ResetPosition ()
    {
        ScrollView.ResetPosition ();
    }

    /// <summary>
    /// A list counts as complete when its NeedHideList is true, meaning its configs are empty.
    /// </summary>
    public bool IsCompleteNormalRenWu ()
    {
        return NormalRenWuLieBiao.NeedHideList;
    }

    public bool IsCompleteTiaoZhanRenWu ()
    {
        return TiaoZhanRenWuLieBiao.NeedHideList;
    }
}
