/*
 * On every show or hide, the base toggles the GameObject first; then all normal items' double
 * markers and the Nanaco manager's buy buttons are refreshed.
 */
using Bridge;
using BrireRel;
using UnityEngine;


public class HeiDongCuXiaoManager : HeiDongCuXiaoManagerBase
{
    public override void ShowPage(bool show)
    {
        base.ShowPage(show);
        RefreshAllDoubleState();
        NanacoCuXiaoManager.RefreshAllBuyBtn();
    }
}
