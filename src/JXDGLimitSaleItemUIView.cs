/*
 * Sale item view that, on top of its base, fills a second count label and shows either the
 * sold-out object or the buy object.
 */
using BrireRel;
using UnityEngine;

public class JXDGLimitSaleItemUIView : JXDGSaleUIViewBase
{
    [SerializeField]
    GameObject gobjSoldOut;
    [SerializeField]
    GameObject gobjBuy;
    [SerializeField]
    UILabel labCount2;

    public void SetLabCount2(string count)
    {
        UIViewEx.SetTextEx(labCount2, count);
    }

    public void SetCanBuy(bool canBuy)
    {
        UIViewEx.SetActiveEx(gobjSoldOut, !canBuy);
        UIViewEx.SetActiveEx(gobjBuy, canBuy);
    }

}
