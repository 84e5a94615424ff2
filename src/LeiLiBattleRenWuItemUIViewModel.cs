/*
 * An item view model whose renWuType comes from the inspector-set _renWuType field, and which
 * forwards item clicks to the callback stored by SetClickFun.
 */
using System;
using UnityEngine;
public class LeiLiBattleRenWuItemUIViewModel : LeiLiRenWuItemUIViewModelBase<LeiLiRenWuItemUIView>, ILeiLiBattleRenWuItemUIViewModel
{
    [SerializeField]
    private LeiLiRenWuType _renWuType;

    private Action mOnClickItem;
    protected override LeiLiRenWuType renWuType
    {
        get
        {
            return _renWuType;
        }
    }

    public void SetClickFun(Action callback)
    {
        mOnClickItem = callback;
    }

    private void OnClickItem()
    {
        // Does nothing if SetClickFun was never called or was given null.
        mOnClickItem?.Invoke();
    }
}
