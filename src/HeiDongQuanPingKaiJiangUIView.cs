/*
 * Fills the full-screen draw labels: the item name, whether the attack row is shown, and the
 * attack value.
 */
using BrireRel;
using UnityEngine;

/// <summary>
/// 全平开奖视图
/// </summary>
public class HeiDongQuanPingKaiJiangUIView : ViewBase
{
    [SerializeField] UILabel labItemName;
    [SerializeField] GameObject gobjAtk;
    [SerializeField] UILabel labAtk;

    public void SetItemName(string itemName)
    {
        labItemName.SetTextEx(itemName);
    }

    public void ShowGobjAtk(bool show)
    {
        gobjAtk.SetActive(show);
    }

    public void SetAtk(int startAtk, int maxAtk)
    {
        // Shown as current over maximum, so 3 and 10 display as "3/10".
        labAtk.SetTextEx($"{startAtk}/{maxAtk}");
    }
}
