/*
 * A sale row view that shows the sale title and, once the item is bought, hides the buy control
 * and shows the got marker.
 */
using BrireRel;
using UnityEngine;

public class MakeUpSaleItemUIView : HuoDongSaleWithRMBUIView
{
    [SerializeField] private UILabel labSaleTitle;
    [SerializeField] private GameObject objBuy;
    [SerializeField] private GameObject objGot;

    public void SetLabTitle(string title)
    {
        labSaleTitle.SetTextEx(title);
    }

    public void SetBuyState(bool isBuy)
    {
        objBuy.SetActive(!isBuy);
        objGot.SetActive(isBuy);
    }
}
