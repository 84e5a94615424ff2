/*
 * Confirmation window view that shows a current cost and a returned amount as integers, and
 * toggles a guide highlight object. It only forwards values to its serialized widgets.
 */
using BrireRel;
using UnityEngine;

public class JXDGRestConfirmWinView : ViewBase
{
    [SerializeField]
    UILabel _labCurCost;
    [SerializeField]
    UILabel _labReturnSJbi;
    [SerializeField]
    GameObject gobjGuideQuanQuan;

    public void SetRestCost(int Cost)
    {
        _labCurCost.SetTextEx(Cost);
    }

    public void SetReturnSJbi(int Cost)
    {
        _labReturnSJbi.SetTextEx(Cost);
    }

    public void ShowGobjGuideQuanQuan(bool show)
    {
        gobjGuideQuanQuan.SetActiveEx(show);
    }
}
