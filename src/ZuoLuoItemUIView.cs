/*
 * Holds inspector-assigned references for one list item, covering its status tags, level label and
 * buff effect grid. Each Show or Set method forwards to UIViewEx, and the view keeps no state of
 * its own. SortBuffEffcetGrid exists because toggling children alone does not re-lay out the grid.
 */
using UnityEngine;

public class ZuoLuoItemUIView : ZBItemUIViewBase
{
    [SerializeField]
    private GameObject GobjEffcet;
    [SerializeField]
    private GameObject GobjFree;
    [SerializeField]
    private GameObject GobjBroken;
    [SerializeField]
    private GameObject GobjCanBuy;
    [SerializeField]
    private GameObject GobjCanUpgrade;
    [SerializeField]
    private UILabel LabLevel;
    [SerializeField]
    private UIGrid BuffEffcetGrid;

    /// <summary>
    /// Setting repositionNow asks the NGUI grid to rearrange its children on its next update. Call
    /// this after buff entries are added or hidden, so the grid closes any gaps.
    /// </summary>
    public void SortBuffEffcetGrid()
    {
        BuffEffcetGrid.repositionNow = true;
    }

    public void ShowGobjBrokenTag(bool show) {
        BrireRel.UIViewEx.SetActiveEx(GobjBroken, show);
    }
    public void ShowGobjEffcet(bool show)
    {
        BrireRel.UIViewEx.SetActiveEx(GobjEffcet, show);
    }
    public void ShowGobjFree(bool show)
    {
        BrireRel.UIViewEx.SetActiveEx(GobjFree, show);
    }
    public void ShowGobjCanBuy(bool show)
    {
        BrireRel.UIViewEx.SetActiveEx(GobjCanBuy, show);
    }
    public void ShowGobjCanUpgrade(bool show)
    {
        BrireRel.UIViewEx.SetActiveEx(GobjCanUpgrade, show);
    }

    public void SetLabLevel(string text)
    {
        BrireRel.UIViewEx.SetTextEx(LabLevel, text);
    }
}
