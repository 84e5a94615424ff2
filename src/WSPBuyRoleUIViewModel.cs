/*
 * Drives the role-buying window from the RoleCount skill level. On each level change it shows the
 * icon and price for the next level, or hides the window once no next level exists. A buy click
 * attempts the level-up: success closes the window and runs the close callback, while failure
 * hides it and hands the shortage callback an action that reopens it. RigisterGuideEvent adds a
 * guide listener that either highlights the window or advances the guide. OnCloseEvent removes
 * both the level and guide listeners and must run before disposal.
 */
using System;
using UnityEngine;
using BrireRel;

[RequireComponent(typeof(WSPBuyRoleUIView))]
public class WSPBuyRoleUIViewModel : ViewModeBase<WSPBuyRoleUIView>
{
    /// <summary>
    /// Looked up from the shared factory on every access rather than cached.
    /// </summary>
    private WuSuoPuDataManager dataManager { get { return JinxServiceFactory.SharedJinxServiceFactory().GetWuSuoPuDataManager(); } }
    private Action mOnCloseWindow;
    private Action mOnShowWindow;
    /// <summary>
    /// Set true in OnReadyShowView and false in OnAfterHideView. OnGuideFinish uses it to decide
    /// between highlighting and skipping ahead.
    /// </summary>
    private bool mIsShowingWindow;
    /// <summary>
    /// Receives an action that reshows this window, for use after the shortage has been handled.
    /// </summary>
    private Action<Action> mBuyRoleBuZuCallBack;
    protected override void OnInite()
    {
        base.OnInite();
        // Ties the guide highlight's visibility to showGuide, which starts true.
        showGuide.AddEvent(mUIView.ShowGobjGuideQuanQuan);
        dataManager.RegisterJiNengLevelEvent(WuSuoPuJiNengType.RoleCount, OnChangeJiNengLevel);
    }

    public void OnCloseEvent()
    {
        // Pairs with the registrations in OnInite and RigisterGuideEvent; without it the data
        // manager keeps calling into this object.
        dataManager.UnregisterJiNengLevelEvent(WuSuoPuJiNengType.RoleCount, OnChangeJiNengLevel);
        dataManager.UnregisterOnGuideFinishEvent(OnGuideFinish);
    }

    public void SetBuyRoleBuZuCallBack(Action<Action> _CallBack)
    {
        mBuyRoleBuZuCallBack = _CallBack;
    }

    public void ShowBuyRoleWindow(Action onCloseWindow)
    {
        this.mOnCloseWindow = onCloseWindow;
        ShowView(true);
        AlneNorADManager.SetonClickAndBackBth(CloseWindow);
    }

    protected override void OnReadyShowView()
    {
        base.OnReadyShowView();
        mIsShowingWindow = true;
        mOnShowWindow?.Invoke();

    }

    protected override void OnAfterHideView()
    {
        base.OnAfterHideView();
        mIsShowingWindow = false;
    }

    private BindableProperty<bool> showGuide = new BindableProperty<bool>(true);
    void OnChangeJiNengLevel(WuSuoPuJiNengConfig config)
    {
        // No next level means the role count is maxed, so there is nothing left to buy.
        if (config.NextLevelData == null)
        {
            HideView();
            return;
        }
        int nextLevel = config.NextLevelData.NowLevelValue.JieFaLaoZheng();
        // Icons are zero-based: a next level of 3 shows the icon at index 2.
        mUIView.ShowIcon(nextLevel - 1);
        mUIView.SetLabShengJiBtnPrice(config.LevelUpCost.JieFaLaoZheng());
    }

    void ClickBuyRole()
    {
        // False from JiNengLevelUp is treated as not being able to pay.
        if (!dataManager.JiNengLevelUp(WuSuoPuJiNengType.RoleCount, "ClickUpgrade", "WuSuoPuJiNengItemUIViewModel"))
        {
            HideView();
            mBuyRoleBuZuCallBack?.Invoke(() => {
                ShowView(true);
            });
        }
        else
        {
            CloseWindow();
        }
    }

    void CloseWindow()
    {
        mOnCloseWindow?.Invoke();
        HideView();
    }

    public void RigisterGuideEvent()
    {
        dataManager.RegisterOnGuideFinishEvent(OnGuideFinish);
    }

    void OnGuideFinish(WuSuoPuEventGuideState guideState)
    {
        if(guideState == WuSuoPuEventGuideState.GuideRoleCountJiNeng)
        {
            // While the window is open the highlight is shown and the listener stays registered;
            // otherwise the guide step is skipped immediately.
            if(mIsShowingWindow) {
                showGuide.Value = true;
            }
            else
            {
                dataManager.UnregisterOnGuideFinishEvent(OnGuideFinish);
                dataManager.TrySetToNextGuide();
            }
        }
    }

    void OnClickGuide()
    {
        // Clears the highlight, stops listening, moves the guide on and then closes, so the close
        // callback runs only after the guide has advanced.
        showGuide.Value = false;
        dataManager.UnregisterOnGuideFinishEvent(OnGuideFinish);
        dataManager.TrySetToNextGuide();
        CloseWindow();
    }
}
