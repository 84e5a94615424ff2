/*
 * Binds the save-image view to three owner callbacks registered through SetCallBack. The view
 * shows the taken photo until reset clears it. Each button handler only forwards to its registered
 * callback and does nothing if none is set.
 */
using System;
using BrireRel;
using UnityEngine;
using UnityEngine.Serialization;

[RequireComponent(typeof(PaiZhaoSaveImageUIView))]
public class PaiZhaoSaveImageUIViewModel : ViewModeBase<PaiZhaoSaveImageUIView>
{
    Action onClickCancel;
    Action onSaveSuccess;
    Action<int> onClickShare;
    protected override void OnRest()
    {
        mUIView.CacheImage(null);
    }

    public void SetCallBack(Action saveSuccess, Action clickCancel, Action<int> clickShare)
    {
        onSaveSuccess = saveSuccess;
        onClickCancel = clickCancel;
        onClickShare = clickShare;
    }

    public void OnTakeImageSuccess(Texture2D t2d)
    {
        mUIView.CacheImage(t2d);
    }

    public void ClickReturn()
    {
        onClickCancel?.Invoke();
    }

    void ClickSave()
    {
        onSaveSuccess?.Invoke();
    }

    public void ShareWeiXin()
    {
        // Share target index is 0 here and 1 in SharePYQ.
        onClickShare?.Invoke(0);
    }

    void SharePYQ()
    {
        onClickShare?.Invoke(1);
    }
}
