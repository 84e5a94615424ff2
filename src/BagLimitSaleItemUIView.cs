/*
 * View for one limited bag sale entry. The view model pushes prices, counts and states into the
 * serialized UI references, and this class only sets labels and toggles objects. It has two
 * purchase buttons, a direct-pay one and a DouZuan one, and SetBuyStatus shows exactly one of
 * them.
 */
using BrireRel;
using UnityEngine;
using UnityEngine.UI;

public class BagLimitSaleItemUIView : BrireRel.ViewBase
{
    [SerializeField]
    private BuyButtonUIView buyBtnZhiGou;

    [SerializeField]
    private BuyButtonUIView DouZuanBuyBtn;

    [SerializeField]
    private GameObject gobjBuyBtn;

    [SerializeField]
    private GameObject gobjYiMaiChu;

    [SerializeField]
    private UILabel labBagCount;

    [SerializeField]
    private UILabel labDianQuanCount;

    [SerializeField]
    private GameObject gobjDone;

    [SerializeField]
    private GameObject gobjNotDone;

    /// <summary>
    /// Toggles the buy button and the gobjYiMaiChu object as opposites, so exactly one of them is
    /// visible.
    /// </summary>
    public void SetCanBuy(bool canBuy)
    {
        gobjBuyBtn.SetActiveEx(canBuy);
        gobjYiMaiChu.SetActiveEx(!canBuy);
    }

    public void SetZhiGouPrice(string price)
    {
        buyBtnZhiGou.SetLabPriceEx(price);
    }

    public void SetZhiGouYuanJia(string price)
    {
        buyBtnZhiGou.SetLabYuanJiaEx(price);
    }

    public void ShowGobjZhiGouYuanJia(bool show)
    {
        buyBtnZhiGou.ShowGobjYuanJiaEx(show);
    }

    public void SetLabBagCount(int count)
    {
        labBagCount.SetTextEx(count);
    }

    public void SetLabDianQuanCount(int count)
    {
        labDianQuanCount.SetTextEx(count);
    }

    /// <summary>
    /// gobjDone and gobjNotDone are kept mutually exclusive; the view model calls this before it
    /// decides whether SetCanBuy is needed.
    /// </summary>
    public void SetIsDone(bool isDone)
    {
        gobjDone.SetActive(isDone);
        gobjNotDone.SetActive(!isDone);
    }

    public void SetLabDouZuanPrice(string price)
    {
        DouZuanBuyBtn.SetLabPrice(price);
    }

    public void SetLabYuanJiaDouZuanPrice(string price)
    {
        DouZuanBuyBtn.SetLabYuanJia(price);
    }

    public void ShowGobjDouZuanYuanJia(bool show)
    {
        DouZuanBuyBtn.ShowGobjYuanJia(show);
    }

    /// <summary>
    /// Passing true shows the DouZuan button and hides the direct-pay button; passing false does
    /// the reverse.
    /// </summary>
    public void SetBuyStatus(bool canUseDouZuan)
    {
        buyBtnZhiGou.SetActiveEx(!canUseDouZuan);
        DouZuanBuyBtn.SetActiveEx(canUseDouZuan);
    }
}
