/*
 * Shows accumulated-share progress text and shows either the confirm button or the get button,
 * depending on whether the reward can be claimed.
 */
using BrireRel;
using UnityEngine;

public class ShareWindowLeiJiGetGiftWindowView : ViewBase
{
    [SerializeField]
    private GameObject GobjConfirmBtn;
    [SerializeField]
    private GameObject GobjGetBtn;
    [SerializeField]
    private UILabel LabCurJinDu;
 
    /// <summary>
    /// Exactly one of the two buttons is active: get when claimable, confirm otherwise.
    /// </summary>
    public void SetBtnState(bool isCanGet)
    {
        GobjConfirmBtn.SetActiveEx(!isCanGet);
        GobjGetBtn.SetActiveEx(isCanGet);
    }

    public void SetFenXiangValue(string CurValue)
    {
        LabCurJinDu.SetTextEx(CurValue);
    }

}
