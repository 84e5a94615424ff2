/*
 * Exchange item view that swaps between the exchange and exchanged buttons, and shows the exchange
 * cost.
 */
using BrireRel;
using UnityEngine;

public class HeiDongDuiHuanRewardItemUIView : HeiDongRewardItemUIView
{
    [SerializeField] private GameObject gobjExchangeBtn;
    [SerializeField] private GameObject gobjExchangedBtn;
    [SerializeField] private UILabel labExchangeCost;

    /// <summary>
    /// Exactly one of the two buttons is active, following isExchanged.
    /// </summary>
    public void SetExchangedState(bool isExchanged)
    {
        gobjExchangedBtn.SetActiveEx(isExchanged);
        gobjExchangeBtn.SetActiveEx(!isExchanged);
    }

    public void SetLabExchangeCost(int cost)
    {
        labExchangeCost.SetTextEx(cost);
    }
}
