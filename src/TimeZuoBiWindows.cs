/*
 * Window that shows a time and runs a callback when closed. ShowTimeZuoBiWindows stores the
 * callback, formats the time in the current culture, opens the window and registers
 * HideZuoBiWindows with QiXunADManager's click-and-back hook. Closing hides the window and calls
 * the stored callback if there is one.
 */
using System.Globalization;
using BrireRel;
using UnityEngine;
using System;

public class TimeZuoBiWindows : ZuoBiWindowBase
{

    [SerializeField] UILabel labTime;

    Action mOnCloseWindow;

    public void ShowTimeZuoBiWindows(DateTime time, Action onCloseWindow)
    {
        mOnCloseWindow = onCloseWindow;
        labTime.SetTextEx(time.ToString(CultureInfo.CurrentCulture));
        SetZuoBiWindowState(true);
        QiXunADManager.SetonClickAndBackBth(HideZuoBiWindows);
    }

    /// <summary>
    /// The callback is null-checked, so the window can be shown without one.
    /// </summary>
    public void HideZuoBiWindows()
    {
        SetZuoBiWindowState(false);
        mOnCloseWindow?.Invoke();
    }
}
