/*
 * Sale item view that adds YuanJia buy buttons to SaleItemUIViewBase. Each price override sets the
 * base label first, then copies the same string onto the matching YuanJia button. Two switches
 * choose which button group is visible and which single YuanJia button is shown.
 */
using UnityEngine;
using UnityEngine.UI;
using BrireRel;

public sealed class AlphaSaleUIView : SaleItemUIViewBase
{
    [SerializeField]
    private GameObject gobjYuanJiaButton;
    [SerializeField]
    private GameObject gobjZeKouButton;
    [SerializeField]
    private GameObject GobjTimeOut;

    public BuyButtonUIView YuanJiaZhiGouBuyBtn;
    public BuyButtonUIView YuanJiaDianQuanBuyBtn;     //原价电券购买按钮
    public BuyButtonUIView YuanJiaDouZuanBuyBtn;


    public override void ShowDaoJiShi(bool show)
    {
        base.ShowDaoJiShi(show);
        // GobjTimeOut takes the opposite of the base countdown flag: it is shown when show is
        // false and hidden when it is true.
        GobjTimeOut.SetActive(!show);
    }

    public void SetIsZeKou(bool isZeKou)
    {
        // The two groups always receive opposite flags.
        gobjZeKouButton.SetActiveEx(isZeKou);
        gobjYuanJiaButton.SetActiveEx(!isZeKou);
    }

    public override void SetDianQuanYuanJia(string price)
    {
        base.SetDianQuanYuanJia(price);
        YuanJiaDianQuanBuyBtn.SetLabPriceEx(price);
    }

    public override void SetZhiGouYuanJia(string price)
    {
        base.SetZhiGouYuanJia(price);
        YuanJiaZhiGouBuyBtn.SetLabPriceEx(price);
    }

    public override void SetLabDouZuanPrice(string price)
    {
        base.SetLabDouZuanPrice(price);
        YuanJiaDouZuanBuyBtn.SetLabPriceEx(price);
    }

    /// <summary>
    /// Exactly one of the three buttons is passed true. DianQuan wins when canUseDianQuan holds,
    /// whatever canUseDouZuan is; otherwise DouZuan when canUseDouZuan holds, else ZhiGou.
    /// </summary>
    public void SetYuanJiaBuyBtnState(bool canUseDianQuan, bool canUseDouZuan)
    {
        if (canUseDianQuan)
        {
            YuanJiaDianQuanBuyBtn.SetActiveEx(true);
            YuanJiaZhiGouBuyBtn.SetActiveEx(false);
            YuanJiaDouZuanBuyBtn.SetActiveEx(false);
        }
        else
        {
            YuanJiaDianQuanBuyBtn.SetActiveEx(false);
            YuanJiaZhiGouBuyBtn.SetActiveEx(!canUseDouZuan);
            YuanJiaDouZuanBuyBtn.SetActiveEx(canUseDouZuan);
        }

    }

}
