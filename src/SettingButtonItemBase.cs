/*
 * Generic setting button that toggles its own visibility and sets its label text and colour.
 * Clicks arriving at the private OnClickBtn are forwarded to the most recently registered
 * callback, and nothing happens when none is set.
 */
using System;
using UnityEngine;
using BrireRel;

public class SettingButtonItemBase : MonoBehaviour
{
    [SerializeField] protected UILabel ButtonName;
    private Action mOnClickBtn;
    public void ShowBtn(bool show)
    {
        gameObject.SetActive(show);
    }

    public void SetLabelBtnName(string btnName)
    {
        ButtonName.SetTextEx(btnName);
    }

    public void SetBtnNameColor(Color32 color)
    {
        ButtonName.SetColorEx(color, false);
    }

    public void SetBtnCallback(Action callback)
    {
        mOnClickBtn = callback;
    }

    private void OnClickBtn()
    {
        mOnClickBtn?.Invoke();
    }
}
