/*
 * Drives the widgets of one sale item: a count label, a drag collider with its scroll-view drag
 * script, and three buy buttons. SetBuyButtonStatus keeps exactly one buy button visible. The
 * price setters pass their strings unchanged to the matching BuyButtonUIView. DoInitialize enables
 * or disables the drag parts together from a serialized flag.
 */
using BrireRel;
using UnityEngine;


public class HuoBiSaleItemUIView : ViewBase
{
    /// <summary>
    /// This flag is read only in DoInitialize, so changing it afterwards does nothing until
    /// DoInitialize runs again.
    /// </summary>
    [SerializeField] private bool needOpenDragScrollView = true;


    [SerializeField] private UILabel labHuoBiCount;

    [SerializeField] private BuyButtonUIView ZhiGouButton;

    [SerializeField] private BuyButtonUIView DianQuanButton;

    [SerializeField] private BuyButtonUIView DouZuanBuyBtn;
    [SerializeField] private BoxCollider dragCollider;
    [SerializeField] private UIDragScrollView dragScrollView;
    protected override void DoInitialize()
    {
        base.DoInitialize();
        // The collider and the drag script both follow the same flag, so they stay in step.
        dragCollider.SetEnabledEx(needOpenDragScrollView);
        dragScrollView.SetEnabledEx(needOpenDragScrollView);
    }
    //设置货币的数量
    public void SetHuoBiCount(string count)
    {
        labHuoBiCount.SetTextEx(count);
    }

    //设置钻石价格
    public void SetLabDouZuanPrice(string price)
    {
        DouZuanBuyBtn.SetLabPrice(price);
    }

    //设置钻石原价格
    public void SetLabYuanJiaDouZuanPrice(string price)
    {
        DouZuanBuyBtn.SetLabYuanJia(price);
    }

    //显示钻石原价格
    public void ShowGobjDouZuanYuanJia(bool show)
    {
        DouZuanBuyBtn.ShowGobjYuanJia(show);
    }
    //设置购买按钮状态
    public void SetBuyButtonStatus(bool canUseDianQuan, bool canUseDouZuan)
    {
        // DianQuan wins over DouZuan, so (true, true) shows only the DianQuan button. Otherwise
        // DouZuan shows if allowed, else ZhiGou; for example, (false, false) shows only ZhiGou.
        if (canUseDianQuan)
        { 
            DianQuanButton.SetActiveEx(true);
            ZhiGouButton.SetActiveEx(false);
            DouZuanBuyBtn.SetActiveEx(false);
            return;
        }
        DianQuanButton.SetActiveEx(false);
        ZhiGouButton.SetActiveEx(!canUseDouZuan);
        DouZuanBuyBtn.SetActiveEx(canUseDouZuan);
    }
    //设置价格
    public void SetZhiGouPrice(string price)
    {
        ZhiGouButton.SetLabPrice(price);
    }
    public void SetDianQuanPrice(string price)
    {
        DianQuanButton.SetLabPrice(price);
    }
}
