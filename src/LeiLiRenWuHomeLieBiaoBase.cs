/*
 * Shared base for home-page task lists. It sorts the grid with finished items first, routes each
 * item's claim and jump events to callbacks set by the owner, and tweens the list's vertical
 * position.
 */
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using System;
using System.Collections;
using UnityEngine;

public abstract class LeiLiRenWuHomeLieBiaoBase<T> : LeiLiRenWuLieBiaoBase<T> where T : MonoBehaviour, ILeiLiHomeRenWuItemUIViewModel
{
    private Action<int> mOnLingQuRenWuCallback;

    private Action<JumpWay, Hashtable> mOnTryJump;

    protected override void DoInitialize ()
    {
        base.DoInitialize ();
        // listParent must carry a UIGrid; its sort is replaced by CustomSort.
        listParent.GetComponent<UIGrid> ().onCustomSort = CustomSort;
    }

    /// <summary>
    /// Finished items come before unfinished ones, and ties fall back to ascending SortIndex. For
    /// example, two unfinished items with indexes 5 and 2 are ordered 2, then 5.
    /// </summary>
    private int CustomSort (Transform x, Transform y)
    {
        T xComp = x.GetComponent<T> ();
        T yComp = y.GetComponent<T> ();

        if (xComp.IsFinish && !yComp.IsFinish)
        {
            return -1;
        }
        else if (!xComp.IsFinish && yComp.IsFinish)
        {
            return 1;
        }
        return xComp.SortIndex.CompareTo (yComp.SortIndex);
    }

    /// <summary>
    /// Sets both callbacks and then the config before showing the item. Subclasses call this first
    /// and then add their own move-out hook.
    /// </summary>
    protected override void SetRenWuItem (T item, LeiLiRenWuConfigData config)
    {
        item.SetOnLingQuRenWuCallback (OnLingQuRenWu);
        item.SetJumpCallback (OnTryJumpPage);
        item.SetRenWuConfig (config);
        item.ShowView ();
    }

    /// <summary>
    /// 公共回调
    /// </summary>
    public void SetOnLingQuRenWuCallback (Action<int> callBack)
    {
        mOnLingQuRenWuCallback = callBack;
    }

    public void SetOnTryJumpCallback (Action<JumpWay, Hashtable> callBack)
    {
        mOnTryJump = callBack;
    }

    protected void OnLingQuRenWu (int addExp)
    {
        mOnLingQuRenWuCallback?.Invoke (addExp);
    }

    protected void OnTryJumpPage (JumpWay jumpWay, Hashtable hashtable)
    {
        mOnTryJump?.Invoke (jumpWay, hashtable);
    }

    /// <summary>
    /// Returns the tween so callers can chain OnComplete, as the list manager does.
    /// </summary>
    public TweenerCore<Vector3, Vector3, VectorOptions> TweenPositionY (float nextPos, float time)
    {
        return transform.DOLocalMoveY (nextPos, 0.2f);
    }
}
