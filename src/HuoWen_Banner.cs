/*
 * A banner that passes its inspector-set model info, SuitName, IconName and an optional close
 * action to the handler given to InitBannerBtn; nothing happens if no handler was set.
 */
using System;
using BrireRel;
using UnityEngine;

public class HuoWen_Banner : ViewBase
{
    [CustomLabel("套装名字")]
    [SerializeField]
    string SuitName = "";

    [CustomLabel("Icon贴图")]
    [SerializeField]
    string IconName = "";

    [SerializeField]
    BuildRoleModelInfo mModelInfo;

    private Action<BuildRoleModelInfo, string, string, System.Action> mOnClickBanner;

    public void InitBannerBtn(Action<BuildRoleModelInfo, string, string, System.Action> onClickBanner)
    {
        mOnClickBanner = onClickBanner;
    }

    public void ShowRoleModel(Action closeWindow)
    {
        mOnClickBanner?.Invoke(mModelInfo, SuitName, IconName, closeWindow);
    }

    /// <summary>
    /// 点击Banner弹出新角色的展示
    /// </summary>
    private void ClickBanner()
    {
        // A direct banner click passes null as the close action.
        ShowRoleModel(null);
    }
}
