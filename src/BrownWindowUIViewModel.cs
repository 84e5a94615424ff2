/*
 * Drives a chest window's view from configuration and state. It fills an investment panel, a row
 * of lucky-gift items, a chest counter and a countdown, and routes button clicks to callbacks the
 * caller registers. Two bindable properties hold the investment button status and the quick-open
 * toggle, and the listeners added in OnInite push each change to the view. The countdown expiry
 * and SetYiTouZi both write the status, and a bought state is never overwritten by a timeout. The
 * close callbacks run once after the view hides and are then cleared.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using BrireRel;

[RequireComponent(typeof(BrownWindowUIView))]
public class BrownWindowUIViewModel : ViewModeBase<BrownWindowUIView>
{
    [SerializeField]
    private UILabelModel_Int TouZiCost;
    [SerializeField]
    private UILabelModel_Int TouZiReturnBase;
    [SerializeField]
    private UILabelModel_Int TouZiReturnExtra;

    [SerializeField]
    private UILabelModel_Int LuckyChestCount;

    [SerializeField]
    private List<BrownLuckyItem> LuckyItems;

    [SerializeField]
    private DaoJishiTool DaoJiShi;

    #region 绑定属性
    /// <summary>
    /// Starts as CanBuy, and the status moves to IsGot or TimeOut through SetYiTouZi and the
    /// countdown expiry.
    /// </summary>
    private BindableProperty<TouZiButtonStatus> touZiButtonStatus = new BindableProperty<TouZiButtonStatus>(true, TouZiButtonStatus.CanBuy);

    private enum TouZiButtonStatus
    {
        CanBuy,
        IsGot,
        TimeOut
    }

    private BindableProperty<bool> isQuickOpenMode = new BindableProperty<bool>(true, false);
    #endregion

    private Action onClickTouZi;
    private Action onClickTips;
    private Action onCloseWindow;
    private Action onCloseWindowByBuyLuckySuccess;
    private Action<OpenChestMode> onClickOpenChest;

    protected override void OnInite()
    {
        // Each flag compares the status against a different value, so exactly one of the buy
        // button, timeout mark and got mark is shown.
        touZiButtonStatus.AddEvent((status) =>
        {
            mUIView.ShowGobjTouZiButton(status == TouZiButtonStatus.CanBuy);
            mUIView.ShowGobjTimeOut(status == TouZiButtonStatus.TimeOut);
            mUIView.ShowGobjGot(status == TouZiButtonStatus.IsGot);
        }, -1, true);

        isQuickOpenMode.AddEvent(mUIView.SetIsQuickOpen, -1, true);

        for (int i = 0, iMax = LuckyItems.Count; i < iMax; i++)
        {
            LuckyItems[i].Inite();
        }

        TouZiCost.Inite();
        TouZiReturnBase.Inite();
        TouZiReturnExtra.Inite();
        LuckyChestCount.Inite();
    }

    public void SetTouZi(BrownTouZiConfig config, Action onClickTouZi)
    {
        // A null config hides the whole investment panel and keeps any click callback from an
        // earlier call.
        if (config != null)
        {
            this.onClickTouZi = onClickTouZi;
            TouZiCost.SetValue(config.UITouZiCost);
            TouZiReturnBase.SetValue(config.UITouZiReturnBase);
            TouZiReturnExtra.SetValue(config.UITouZiReturnExtra);
            mUIView.ShowGobjTouZi(true);
        }
        else
        {
            mUIView.ShowGobjTouZi(false);
        }
    }

    public void SetLuckyGift(List<BrownLuckyConfig> configs, Action<BrownLuckyConfig, string, string> onBuySuccess)
    {
        // A null list and an empty list both hide the lucky section.
        int configCount = configs != null ? configs.Count : 0;
        if (configs == null || configCount < 1)
        {
            mUIView.ShowGobjLucky(false);
            return;
        }

        BrownLuckyItem itemTmp;
        // Items are paired with configs by index. With 2 configs and 3 items, items 0 and 1 are
        // filled and shown and item 2 is hidden. Configs beyond the item count are ignored.
        for (int i = 0, iMax = LuckyItems.Count; i < iMax; i++)
        {
            itemTmp = LuckyItems[i];
            if (i < configCount)
            {
                itemTmp.SetLuckyItem(configs[i], onBuySuccess);
                itemTmp.DoShow();
            }
            else
            {
                itemTmp.DoHide();
            }
        }
        mUIView.ShowGobjLucky(true);
    }

    public void SetYiTouZi(bool yiTouZi)
    {
        // A purchase always wins. A false value resets the status to CanBuy only when it has not
        // timed out, so an expired offer stays expired.
        if (yiTouZi)
        {
            touZiButtonStatus.Value = TouZiButtonStatus.IsGot;
            return;
        }
        if (touZiButtonStatus.Value != TouZiButtonStatus.TimeOut)
        {
            touZiButtonStatus.Value = TouZiButtonStatus.CanBuy;
        }
    }

    public void SetDaoJiShi(DateTime endTime, Action onTimeOut = null)
    {
        if (DaoJiShi != null)
        {
            mUIView.ShowGobjDaoJiShi(true);
            DaoJiShi.enabled = true;
            // On expiry the caller's handler runs first, then the countdown hides. The status
            // becomes TimeOut unless it was already bought.
            DaoJiShi.StartRefreshDaoJiShi(endTime, () =>
            {
                onTimeOut?.Invoke();
                mUIView.ShowGobjDaoJiShi(false);
                if (touZiButtonStatus.Value != TouZiButtonStatus.IsGot)
                {
                    touZiButtonStatus.Value = TouZiButtonStatus.TimeOut;
                }
            });
            DaoJiShi.SetActiveEx(true);
        }
        else
        {
            mUIView.ShowGobjDaoJiShi(false);
        }
    }

    public void StopDaoJiShi()
    {
        // This only hides the countdown display, and DaoJiShi itself is not touched here.
        mUIView.ShowGobjDaoJiShi(false);
    }

    public void SetLuckyChestCount(int count)
    {
        // A count of 5 displays as "x5".
        LuckyChestCount.SetValue(count, (x) =>
        {
            return string.Format("x{0}", x);
        });
    }

    public void SetOnClickTips(Action onClickTips)
    {
        this.onClickTips = onClickTips;
    }

    public void SetOnCloseWindow(Action onCloseWindow)
    {
        this.onCloseWindow = onCloseWindow;
    }

    public void SetOnCloseWindowByBuyLuckySuccess(Action callBack)
    {
        this.onCloseWindowByBuyLuckySuccess = callBack;
    }

    public void SetOnClickOpenChest(Action<OpenChestMode> callBack)
    {
        onClickOpenChest = callBack;
    }

    private void ClickTouZi()
    {
        onClickTouZi?.Invoke();
    }

    private void ClickTips()
    {
        onClickTips?.Invoke();
    }

    protected override void OnAfterHideView()
    {
        // The buy-success callback runs before the general close callback. Each one is nulled
        // after it runs, so a later hide does not fire it again.
        if (onCloseWindowByBuyLuckySuccess != null)
        {
            onCloseWindowByBuyLuckySuccess();
            onCloseWindowByBuyLuckySuccess = null;
        }
        if (onCloseWindow != null)
        {
            onCloseWindow();
            onCloseWindow = null;
        }
    }

    private void ClickQuick()
    {
        // Flipping the value triggers the listener from OnInite, which passes the new mode to the
        // view.
        isQuickOpenMode.Value = !isQuickOpenMode.Value;
    }

    private void ClickOnce()
    {
        // Each open button passes its own mode, and nothing happens when no callback is set.
        onClickOpenChest?.Invoke(OpenChestMode.OpenOnce);
    }

    private void ClickTen()
    {
        onClickOpenChest?.Invoke(OpenChestMode.OpenTen);
    }

    private void ClickAll()
    {
        onClickOpenChest?.Invoke(OpenChestMode.OpenAll);
    }

}

