/*
 * Shows a tips panel with one of three content objects, chosen by TipsType, and hides
 * Btn_ShowGaiLvWindow every time. ShowTipsWindow stores a close callback and binds the back button
 * to BtnClick_CloseTipsWindow, which runs that callback and then deactivates the panel.
 */
using System;
using BrireRel;
using UnityEngine;

public class HuoWenTipsWindow : MonoBehaviour
{
    public enum TipsType
    {
        EventTips,
        GaiLvTips,
        LuckGiftTips
    }

    private Action mOnCloseTipsWindow;

    [SerializeField] private GameObject TipsContent;
    [SerializeField] private GameObject GaiLvContent;
    [SerializeField] private GameObject LuckGiftTips;
    [SerializeField] private GameObject Btn_ShowGaiLvWindow;

    public void ShowTipsWindow(TipsType type, Action onCloseTipsWindow)
    {
        mOnCloseTipsWindow = onCloseTipsWindow;

        Btn_ShowGaiLvWindow.SetActiveEx(false);
        TipsContent.SetActiveEx(type == TipsType.EventTips);
        GaiLvContent.SetActiveEx(type == TipsType.GaiLvTips);
        LuckGiftTips.SetActiveEx(type == TipsType.LuckGiftTips);
        gameObject.SetActive(true);
        QiXunADManager.SetonClickAndBackBth(BtnClick_CloseTipsWindow);
    }

    /// <summary>
    /// The callback runs before the panel is deactivated.
    /// </summary>
    private void BtnClick_CloseTipsWindow()
    {
        mOnCloseTipsWindow?.Invoke();
        HideTipsWindow();
    }

    public void HideTipsWindow()
    {
        this.gameObject.SetActive(false);
    }
}
