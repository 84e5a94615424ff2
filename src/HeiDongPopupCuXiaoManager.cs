/*
 * A promotion page that starts hidden after base init. When shown, it refreshes the double states
 * and all buy buttons, and closing runs the stored callback before hiding.
 */
using System;

public class HeiDongPopupCuXiaoManager : HeiDongCuXiaoManagerBase
{
    private Action mOnCloseWindow;

    public override void InitCuXiaoManager(Action setBackBtnToCloseEvent)
    {
        base.InitCuXiaoManager(setBackBtnToCloseEvent);
        ShowPage(false);
    }

    public void ShowPopupCuXiao(Action onCloseWindow)
    {
        this.mOnCloseWindow = onCloseWindow;
        ShowPage(true);
        RefreshAllDoubleState();
        NanacoCuXiaoManager.RefreshAllBuyBtn();
    }

    private void CloseWindow()
    {
        mOnCloseWindow?.Invoke();
        ShowPage(false);
    }
}
