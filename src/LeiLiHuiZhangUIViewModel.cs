/*
 * Badge view model that relays the group-up animation's start, mid and finish events to callbacks
 * supplied by its owner, and forwards badge clicks. The button collider is off from the start
 * event until the finish event, so the badge cannot be clicked mid-animation. InitHuiZhang must
 * run before PlayGroupUpAniamtion for the events to be wired.
 */
using System;
using BrireRel;
using UnityEngine;

[RequireComponent(typeof(LeiLiHuiZhangUIView))]
public class LeiLiHuiZhangUIViewModel : AbsHuiZhangUIViewModel<LeiLiHuiZhangUIView>
{
    private BindableProperty<bool> mIsInGuide               = new BindableProperty<bool>(true);

    private Action mOnFinishGroupUpDongHua;
    private Action mOnDongHuaChangeHuiZhang;
    private Action mOnStartDongHua;
    private Action mOnClickHuiZhang;

    /// <summary>
    /// Event wiring and playback share this one animation name, so both refer to the same clip.
    /// </summary>
    private string groupUpAniamtionName = "HuiZhang";

    protected override void OnInite()
    {
        base.OnInite();

        mIsInGuide.AddEvent(mUIView.ShowGuide, true);
    }

    public void InitHuiZhang(Action onStartDongHua,
         Action onFinishGroupUpDongHua,
         Action onDongHuaChangeHuiZhang,
         Action onClickHuiZhang)
    {
        mOnStartDongHua = onStartDongHua;
        mOnFinishGroupUpDongHua = onFinishGroupUpDongHua;
        mOnDongHuaChangeHuiZhang = onDongHuaChangeHuiZhang;
        mOnClickHuiZhang = onClickHuiZhang;

        mUIView.SetGroupUpAniamtionFinishEvent(groupUpAniamtionName, OnStartDongHua,
            DongHuaChangeHuiZhang, OnFinishGroupUp);

        // The red point starts hidden on every init.
        mUIView.ShowRedPoint(false);
    }

    public void PlayGroupUpAniamtion()
    {
        mUIView.PlayGroupUpAniamtion(groupUpAniamtionName);        
    }

    public void SetIsInGuide(bool isGuide)
    {
        mIsInGuide.Value = isGuide;
    }

    private void ClickOpenLieBiaoPage()
    {
        mOnClickHuiZhang?.Invoke();
    }

    private void OnStartDongHua()
    {
        mUIView.EnableButtonCollider(false);
        mOnStartDongHua?.Invoke();
    }
    
    private void DongHuaChangeHuiZhang()
    {
        mOnDongHuaChangeHuiZhang?.Invoke();
    }

    private void OnFinishGroupUp()
    {
        mUIView.EnableButtonCollider(true);
        mOnFinishGroupUpDongHua?.Invoke();
    }
    
}
