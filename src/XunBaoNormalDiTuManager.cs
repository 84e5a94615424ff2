/*
 * Specialises the map manager for normal mode by adding a Fever button. Its visibility follows the
 * GuaJi state events that activation subscribes to. Closing also closes that button's view model.
 * A stored refresh-button callback is relayed through ClickRefreshBtn.
 */
using System;
using UnityEngine;

public class XunBaoNormalDiTuManager : XunBaoDiTuManager<MaoMaoNormalStateMachie>
{
    [SerializeField]
    private XunBaoFeverButtonUIViewModel feverButton;
    
    private Action mOnClickRefreshBtn;
    
    #region Prop Public Function

    public override void ActiveDiTu(Action<Transform> onUpgradeJiNengLevel)
    {
        base.ActiveDiTu(onUpgradeJiNengLevel);
        // The subscription is made after the base activation has enabled the map and its children.
        dataManager.RegisterGuaJiStateTypeEvent(OnChangeGuaJiState, 1, true);
    }
    
    public override void OnCloseEvent()
    {
        base.OnCloseEvent();
        feverButton.OnCloseEvent();
    }

    /// <summary>
    /// Finish always hides the button. Any other state shows it only while
    /// XunBaoEventManager.CanShowFeverBtn is true.
    /// </summary>
    private void OnChangeGuaJiState(GuaJiState state)
    {
        if (state == GuaJiState.Finish)
        {
            feverButton.HideView();
        }
        else if (XunBaoEventManager.CanShowFeverBtn)
        {
            feverButton.ShowView(true);
        }
        else
        {
            feverButton.HideView();
        }
    }

    public void ChangeTenMode(bool isTenMode)
    {
    }

    private void ClickRefreshBtn()
    {
        mOnClickRefreshBtn?.Invoke();
    }
    
    /// <summary>
    /// This replaces any earlier callback. Passing null makes ClickRefreshBtn do nothing.
    /// </summary>
    public void SetOnClickRefreshBtnCallback(Action callback)
    {
        mOnClickRefreshBtn = callback;
    }
    #endregion
}
