/*
 * Opens and closes the inherited window, with no other content.
 */
using UnityEngine;

public class ZuoBiWindows : ZuoBiWindowBase
{
    public void ShowZuobiWindows(string Reason)
    {
        SetZuoBiWindowState(true);
    }

    public void HideZuoBiWindows()
    {
        SetZuoBiWindowState(false);
    }
}
