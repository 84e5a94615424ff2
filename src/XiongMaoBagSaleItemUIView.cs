/*
 * Base sale item view with a DianQuan price label and a buy button that SetBuyStatus hides once
 * the item is done; subclasses can extend that status handling.
 */
using BrireRel;
using UnityEngine;
using UnityEngine.UI;

public class XiongMaoBagSaleItemUIView : BrireRel.ViewBase
{
    [SerializeField]
    private UILabel labDianQuanPrice;

    [SerializeField]
    private GameObject gobjBuyButton;

    public void SetDianQuanPrice(string price)
    {
        this.labDianQuanPrice.SetTextEx(price);
    }

    public virtual void SetBuyStatus(bool isDone)
    {
        gobjBuyButton.SetActiveEx(!isDone);
    }
}
