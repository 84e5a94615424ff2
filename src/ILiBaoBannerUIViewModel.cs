/*
 * Declares a banner view model that is shown with data, a next date and three callbacks, then
 * hidden, closed or destroyed.
 */
using System;

public interface ILiBaoBannerUIViewModel
{
    void HideView();
    void CloseWindow();
    void Destroy();

    void ShowLiBao(JinxHomeShowLiBaoData data, DateTime _nextDate, Action<JinxHomeShowLiBaoData> onOnClickBuyButton, Action onShowWindow, Action onCloseWindow);
}
