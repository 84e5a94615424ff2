/*
 * Serialized node and button references of the ticket-buying window, driven by a view model that
 * pushes prices and current counts through these setters. The price setters only forward strings
 * to the matching BuyButtonUIView. SetBuyButtonStatus, SetGoldTickCount and SetWatchAdTimes choose
 * which nodes and buttons are visible from flags and counts.
 */
using UnityEngine;

public class JinxEventBuyTicksWindows : BrireRel.ViewBase
{
    [Header("购买金票节点")]
    [SerializeField]
    private GameObject GobjBuyGold;

    [SerializeField]
    private BuyButtonUIView ZhiGouButton;

    [SerializeField]
    private BuyButtonUIView DianQuanButton;

    [SerializeField]
    private BuyButtonUIView DouZuanBuyBtn;

    [Header("购买金票节点")]
    [SerializeField]
    private GameObject GobjUseGold;

    [Header("看广告节点")]
    [SerializeField]
    private GameObject GobjWatchAd;

    [SerializeField]
    private GameObject GobjRealMoneyModeWatchCishu;

    [SerializeField]
    private GameObject GobjRealMoneyModeNoLimitcishu;

    [SerializeField]
    private UILabel labRealMoneyModeWatchADCishu;

    [SerializeField]
    private DaoJishiTool ToolRealMoneyModeWatchADDaoJiShi;

    [SerializeField]
    private GameObject GobjRealMoneyModeWatchADButton;

    [SerializeField]
    private GameObject GobjRealMoneyModeWatchADGotButton;


    public void SetZhiGouPrice(string price)
    {
        this.ZhiGouButton.SetLabPrice(price);
    }

    public void SetDianQuanPrice(string price)
    {
        this.DianQuanButton.SetLabPrice(price);
    }

    public void SetLabDouZuanPrice(string price)
    {
        this.DouZuanBuyBtn.SetLabPrice(price);
    }

    public void SetLabYuanJiaDouZuanPrice(string price)
    {
        this.DouZuanBuyBtn.SetLabYuanJia(price);
    }

    public void ShowGobjDouZuanYuanJia(bool show)
    {
        this.DouZuanBuyBtn.ShowGobjYuanJia(show);
    }

    /// <summary>
    /// Exactly one of the three buttons ends up active. DianQuan wins whenever it is allowed;
    /// otherwise canUseDouZuan picks between DouZuanBuyBtn and ZhiGouButton. For example, (false,
    /// true) shows only DouZuanBuyBtn and (false, false) shows only ZhiGouButton.
    /// </summary>
    public void SetBuyButtonStatus(bool canUseDianQuan, bool canUseDouZuan)
    {
        if (canUseDianQuan)
        {
            BrireRel.UIViewEx.SetActiveEx(this.DianQuanButton, true);
            BrireRel.UIViewEx.SetActiveEx(this.ZhiGouButton, false);
            BrireRel.UIViewEx.SetActiveEx(this.DouZuanBuyBtn, false);
        }
        else
        {
            BrireRel.UIViewEx.SetActiveEx(this.DianQuanButton, false);
            BrireRel.UIViewEx.SetActiveEx(this.ZhiGouButton, !canUseDouZuan);
            BrireRel.UIViewEx.SetActiveEx(this.DouZuanBuyBtn, canUseDouZuan);
        }
    }

    /// <summary>
    /// A zero or negative count shows the buy node and any positive count shows the use node, so
    /// the two are never active together.
    /// </summary>
    public void SetGoldTickCount(int count)
    {
        BrireRel.UIViewEx.SetActiveEx(GobjBuyGold, count <= 0);
        BrireRel.UIViewEx.SetActiveEx(GobjUseGold, count > 0);
    }

    /// <summary>
    /// times is read as three cases: positive shows the count node, negative shows the no-limit
    /// node, and zero hides both and swaps the watch button for the got button. The label always
    /// receives the raw number, including negative values.
    /// </summary>
    public void SetWatchAdTimes(int times)
    {
        this.GobjRealMoneyModeWatchCishu.SetActive(times > 0);
        this.GobjRealMoneyModeNoLimitcishu.SetActive(times < 0);
        this.GobjRealMoneyModeWatchADButton.SetActive(times != 0);
        this.GobjRealMoneyModeWatchADGotButton.SetActive(times == 0);
        this.labRealMoneyModeWatchADCishu.text = times.ToString();
        // Only at zero is the countdown component enabled and started toward the time returned by
        // GetNextDate from the shared server time service.
        if (times == 0)
        {
            this.ToolRealMoneyModeWatchADDaoJiShi.enabled = true;
            this.ToolRealMoneyModeWatchADDaoJiShi.StartRefreshDaoJiShi(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetNextDate());
            this.ToolRealMoneyModeWatchADDaoJiShi.gameObject.SetActive(true);
        }
    }

}
