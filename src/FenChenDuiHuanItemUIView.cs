/*
 * Displays one DuiHuan entry: the cost label, a preview button, and a got marker that takes the
 * place of the DuiHuan button.
 */
using UnityEngine;

public class FenChenDuiHuanItemUIView : BrireRel.ViewBase
{
    [SerializeField] private GameObject gobjDuiHuanBtn;
    [SerializeField] private GameObject gobjGot;
    [SerializeField] private UILabel labCost;
    [SerializeField] private GameObject gobjYuLanBtn;
    public void SetItemGotStatus(bool isGot)
    {
        // Exactly one of the got marker and the DuiHuan button is active at a time.
        BrireRel.UIViewEx.SetActiveEx(gobjGot, isGot);
        BrireRel.UIViewEx.SetActiveEx(gobjDuiHuanBtn, !isGot);
    }

    public void SetLabCost(int cost)
    {
        BrireRel.UIViewEx.SetTextEx(labCost, cost);
    }

    public void ShowGobjYuLanBtn(bool show)
    {
        BrireRel.UIViewEx.SetActiveEx(gobjYuLanBtn, show);
    }
}
