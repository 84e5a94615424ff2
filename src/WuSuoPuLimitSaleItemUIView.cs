/*
 * Sale item view with a second count label that swaps its buy button for gobjYiMaiChu when the
 * item cannot be bought.
 */
using BrireRel;
using UnityEngine;

public class WuSuoPuLimitSaleItemUIView : WuSuoPuSaleItemUIViewBase
{
    [SerializeField]
    private UILabel labHuoBiCount2;

    [SerializeField]
    private GameObject gobjYiMaiChu;

    [SerializeField]
    private GameObject gobjBuyBtn;

    /// <summary>
    /// The two objects get opposite states, so false hides the buy button and shows gobjYiMaiChu.
    /// </summary>
    public void SetCanBuy(bool canBuy)
    {
        gobjBuyBtn.SetActiveEx(canBuy);
        gobjYiMaiChu.SetActiveEx(!canBuy);
    }

    public void SetLabHuoBiCount2(int count)
    {
        labHuoBiCount2.SetTextEx(count);
    }
}
