/*
 * Shows a tips popup either as the fixed autoTips panel or as a text panel whose label text goes
 * to a one-shot callback when the window closes.
 */
using System;
using UnityEngine;

public class ChongZhiTipsWindow : MonoBehaviour
{
    [SerializeField] private GameObject autoTips;
    [SerializeField] private GameObject gobjTips;
    [SerializeField] private UILabel labTips;

    private Action<string> mOnCloseWindow;
    public void ShowAutoChongZhiTips()
    {
        autoTips.SetActive(true);
        gobjTips.SetActive(false);

        gameObject.SetActive(true);
    }

    public void ShowChongZhiTips(string tips, Action<string> onCloseWindow)
    {
        mOnCloseWindow = onCloseWindow;
        autoTips.SetActive(false);
        gobjTips.SetActive(true);
        labTips.text = tips;
        
        gameObject.SetActive(true);
    }

    void CloseWindow()
    {
        gameObject.SetActive(false);

        if (mOnCloseWindow != null)
        {
            mOnCloseWindow.Invoke(labTips.text);
            // The callback is cleared after one call, so a repeated close invokes nothing.
            mOnCloseWindow = null;
        }
    }
}
