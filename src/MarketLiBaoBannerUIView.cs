/*
 * Banner view that shows either the buy button or the already-bought button, depending on purchase
 * state.
 */
using UnityEngine;

public class MarketLiBaoBannerUIView : LiBaoBannerUIViewBase
{
    [SerializeField] private GameObject buyBtn;
    [SerializeField] private GameObject gotBtn;
    
    public void SetSaleIsBuy(bool isBuy)
    {
        buyBtn.SetActive(!isBuy);
        gotBtn.SetActive(isBuy);
    }
}
