/*
 * Fever stamina view-model: gains are shown as is, while losses and zero go to the down effect
 * divided by 30. Each effect is toggled off and then on so that it replays.
 */
using UnityEngine;
using BrireRel;

[RequireComponent(typeof(XunBaoTiLiUIViewModel))]
public class XunBaoFeverDiTuTiLiUIViewModel : XunBaoTiLiUIViewModel
{
    protected override void ShowTiLiChangeTeXiao(int off)
    {
        if(off > 0)
        {
            mUIView.SetTiLiUpValue(off);
            mUIView.ShowTiLiUpValueTeXiao(false);
            mUIView.ShowTiLiUpValueTeXiao(true);
        }
        else
        {
            // Integer division truncates toward zero, so -45 shows -1 and -20 shows 0.
            mUIView.SetTiLiDownValue(off / 30);
            mUIView.ShowTiLiDownValueTeXiao(false);
            mUIView.ShowTiLiDownValueTeXiao(true);
        }
    }
}
