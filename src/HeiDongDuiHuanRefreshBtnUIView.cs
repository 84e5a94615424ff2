/*
 * Refresh-button view that shows either the free button or the diamond button, and sets the
 * diamond cost label.
 */
using BrireRel;
using UnityEngine;

public class HeiDongDuiHuanRefreshBtnUIView : ViewBase
{
    [SerializeField] private GameObject gobjFreeRefreshBtn;
    
    [SerializeField] private GameObject gobjDiamondRefreshBtn;
    
    [SerializeField] private UILabel labDiamondCost;

    /// <summary>
    /// Exactly one of the free and diamond buttons is active.
    /// </summary>
    public void SetBtnState(bool needCostDiamond)
    {
        gobjFreeRefreshBtn.SetActive(!needCostDiamond);
        gobjDiamondRefreshBtn.SetActive(needCostDiamond);
    }
    
    public void SetLabDiamondCost(string text)
    {
        labDiamondCost.SetTextEx(text);
    }
}
