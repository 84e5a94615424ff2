/*
 * Declares one call that shows YuLan and takes a callback for when its window closes.
 */
using System;

public interface IYuLanData
{
    void ShowYuLan(Action onCloseYuLanWindow);
}
