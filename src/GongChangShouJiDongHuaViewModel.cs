/*
 * A pooled label that plays the GongChangFeiSheng animation each time it is shown; when it
 * completes, it passes its int value to the stored callback before hiding and returning to the
 * default pool.
 */
using BrireRel;
using System;
using UnityEngine;

public class GongChangShouJiDongHuaViewModel : UILabelModel_Int
{
    [SerializeField]
    Animation anima = null;
    /// <summary>
    /// 完成动画后回调传个出产值回去
    /// </summary>
    Action<int> mOnCompleteCallBack;
    public void SetOnCompleteCallBack(Action<int> callBack)
    {
        mOnCompleteCallBack = callBack;
    }
    protected override void OnAfterShowView()
    {
        base.OnAfterShowView();
        anima.Play("GongChangFeiSheng");
    }
    private void OnComplete()
    {
        mOnCompleteCallBack?.Invoke(GetValue());
        HideView();
        ObjectPool.DefaultObjectPool.returnObjectToPool(gameObject);

    }
}
