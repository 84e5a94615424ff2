/*
 * Extends the sale view with second and third reward count labels and a sold-out/buy pair, of
 * which SetCanBuy shows exactly one.
 */
using BrireRel;
using UnityEngine;

public class GCLimitSaleUIView : GCSaleUIView
{
    [SerializeField] GameObject gobjSoldOut;
    [SerializeField] GameObject gobjBuy;
    [SerializeField] UILabel labCount2;
    [SerializeField] UILabel labCount3;

    public void SetLabCount2(string count)
    {
        labCount2.SetTextEx(count);
    }
    public void SetLabCount3(string count)
    {
        labCount3.SetTextEx(count);
    }

    public void SetCanBuy(bool canBuy)
    {
        gobjSoldOut.SetActiveEx(!canBuy);
        gobjBuy.SetActiveEx(canBuy);
    }
}
