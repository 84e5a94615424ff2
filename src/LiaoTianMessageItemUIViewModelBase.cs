/*
 * Base view model for one chat item that ties a message subtype to a view able to anchor itself to
 * another transform.
 */
using BrireRel;
using UnityEngine;

public abstract class LiaoTianMessageItemUIViewModelBase<T, TMsg> : ViewModeBase<T> where T : ViewBase, ILiaoTianTextMessageItemUIView
    where TMsg : LiaoTianMessage
{
    public abstract void SetMessageItem(TMsg msg, bool isSelf);

    public virtual void SetUIWidgetAnchors(Transform target, int offset)
    {
        mUIView.SetUIWidgetAnchors(target, offset);
    }
}
