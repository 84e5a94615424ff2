/*
 * View for a limited sale item: sets the text of labSongCount and shows either the buy object or
 * the sold-out object, with sold-out showing when isBuy is true.
 */
using BrireRel;
using UnityEngine;

public class HuoWen_LimitSaleItemUI : HuoWen_SaleItemUIBase
{
    [SerializeField] UILabel labSongCount;
    [SerializeField] GameObject gobjSoldOut;
    [SerializeField] GameObject gobjBuy;

    public void SetLabSongCount(string count)
    {
        labSongCount.SetTextEx(count);
    }

    public void SetCanBuyStatus(bool isBuy)
    {
        gobjBuy.SetActiveEx(!isBuy);
        gobjSoldOut.SetActiveEx(isBuy);
    }
}
