/*
 * Shows or hides a red point marker on a currency button view.
 */
using BrireRel;
using UnityEngine;

public class ZuoLuoCurrencyButton : UISprLabView
{
    [SerializeField]
    private GameObject RedPoint;

    public void ShowRedPoint(bool show)
    {
        RedPoint.SetActiveEx(show);
    }
}
