/*
 * Base view for every sale item. It fills the coin-amount label and the price label, which the
 * subclasses extend with their own controls.
 */
using UnityEngine;
using BrireRel;

public class JinxBlindBoxShopNewSaleItemUIView : ViewBase
{
    [SerializeField]
    private UILabel labCoinCount;
    [SerializeField]
    private UILabel labPrice;

    public void SetLabCoinCount(int count)
    {
        labCoinCount.SetTextEx(count);
    }

    public void SetLabPrice(string price)
    {
        labPrice.SetTextEx(price);
    }
}
